using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level timer: while isRunning, counts totalTime (seconds) down and shows it as minutes:seconds;
/// at zero the bomb logic of level "LevelNO" blasts through its TimeOver().
/// </summary>
public class TimerScript : MonoBehaviour
{
    public static float totalTime;
    public static bool isRunning;
    public Text timerTxt;
    public GameObject[] bombLogic;

    void Update()
    {
        if (isRunning)
        {
            totalTime -= Time.deltaTime;
            if (totalTime <= 0)
            {
                totalTime = 0;
                isRunning = false;
                // The bomb logic may still be hidden if the player never reached the bomb.
                GameObject bomb = bombLogic[PlayerPrefs.GetInt("LevelNO")];
                bomb.SetActive(true);
                bomb.SendMessage("TimeOver");
            }
        }
        int seconds = (int)System.Math.Ceiling(totalTime);
        timerTxt.text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }
}
