/*
 * Shows plain log messages in a UI Text as a table keyed by the text before the first colon, so
 * each category keeps only its latest value; Update feeds it the time and the object name every
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugDisplay : MonoBehaviour
{
    public UnityEngine.UI.Text display;
    
    Dictionary<string,string> debugLogs = new Dictionary<string, string>();

    void Update()
    {
        Debug.Log("time:" + Time.time);
        Debug.Log(gameObject.name);
    }

    void OnEnable()
    {
        Application.logMessageReceived += HandleLog; 
    }

    void OnDisable()
    {
        Application.logMessageReceived -= HandleLog;
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Log)
        {
            // "time:3.5" gives key "time" and value "3.5"; a message with no colon, such as the
            // object name, gets an empty value and is shown alone on its line. Text after a second
            // colon is dropped.
            string[] splitString = logString.Split(':');
            string logCategory = splitString[0];
            string logContent = splitString.Length > 1 ? splitString[1]: "";
            if(debugLogs.ContainsKey(logCategory))
            {
                debugLogs[logCategory] = logContent;
            }
            else
            {
                debugLogs.Add(logCategory, logContent);
            }
            
        }

        string displayText = "";
        foreach (KeyValuePair<string, string> log in debugLogs)
        {
            if(log.Value == "")
                displayText += $"{log.Key}\n";
            else
                displayText += $"{log.Key}: {log.Value}\n";
        }
        display.text = displayText;
    }
}
