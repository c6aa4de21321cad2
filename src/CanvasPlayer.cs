using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CanvasPlayer : MonoBehaviour
{
    public TextMeshProUGUI resultText;
    public Image background;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Replaces the whole label text; nothing here clears it afterwards.
    /// </summary>
    public void OrderResultsOnScreen(string resultString)
    {
        resultText.text = resultString;
    }

}
