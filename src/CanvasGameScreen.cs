/*
 * Counts a timer down from time seconds to zero each frame and shows it as minutes:seconds, and
 * writes the score text on demand or when the T key is pressed.
 */
using UnityEngine;
using TMPro;

public class CanvasGameScreen : MonoBehaviour
{
    public GameManager gm;
    public TextMeshProUGUI timerText;
    public TextMeshProUGUI scoreText;
    public float time = 600.0f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            UpdateScore(gm.score);
        }
        
        if (time > 0)
        {
            time = Mathf.Max(time - Time.deltaTime, 0);
            DisplayTime(time);
        } else
        {
            Debug.Log("TIMES UP");
        }

    }

    void DisplayTime(float timeToDisplay)
    {
        // For 125.7 seconds left, minutes is 2 and seconds is 5, so the text reads 02:05.
        float minutes = Mathf.FloorToInt(timeToDisplay / 60);
        float seconds = Mathf.FloorToInt(timeToDisplay % 60);
        timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public void UpdateScore(int score)
    {
        scoreText.text = "Score: " + score.ToString();
    }
}
