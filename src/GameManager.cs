using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Serialized so it can be set in the Inspector. Nothing in this class changes it.
    /// </summary>
    [SerializeField] public int score;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void UpdateScore()
    {

    }
}
