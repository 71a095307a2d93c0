/*
 * Counts down a per-level time limit and shows it in a Text on the same GameObject. Start takes
 * the starting seconds from GameConstants.activeLevel, which the level picker sets before loading,
 * and saves them under "Time". Each frame while timerEnabled, Update subtracts the frame time,
 * calls gpm.showLevelFailPanel(true) once at zero, and reformats the text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LevelTime : MonoBehaviour {
    public float levelTime;
    private float minutes;
    private float seconds;
    private float hours;
    private Text timeText;
    public GamePlayManager gpm;
    private float miliseconds;
    private bool oneTimeCheck = false;
    /// <summary>
    /// While false, Update leaves both the remaining time and the text unchanged.
    /// </summary>
    public bool timerEnabled = true;
    // Use this for initialization
    void Start () {
        // The Text must be on this same GameObject, because Update writes to it every frame.
        timeText = gameObject.GetComponent<Text>();
        setLevelTime();
    }
	
	// Update is called once per frame
	void Update () {
        if (timerEnabled)
        {
            
            miliseconds = Time.time;
            levelTime -= Time.deltaTime;

            // The countdown keeps running below zero; oneTimeCheck makes the fail panel call
            // happen once instead of every frame.
            if (levelTime <= 0 && !oneTimeCheck)
            {
                gpm.showLevelFailPanel(true);
                oneTimeCheck = true;
            }

            calculateTimeValeus();

            string strTime = string.Empty;

            // Hours and minutes here are total fractions, not whole remainders. Minutes appear
            // from 1 on, with the seconds padded to two digits after them, so 90 s shows "1:30",
            // 65 s shows "1:05", 60 s shows "1:00", and 59 s shows "59".
            if (hours > 1)
            {
                strTime = strTime + (int)hours + ":";
            }
            if (minutes >= 1)
            {
                strTime = strTime + (int)minutes + ":";
            }

            strTime = strTime + ((int)seconds).ToString(minutes >= 1 ? "00" : "0");

            timeText.text = strTime;
        }
    }

    void calculateTimeValeus()
    {
        
       
            minutes = levelTime / 60;
            hours = minutes / 60;
            // Float remainder: 75.4 s gives seconds 15.4, which shows as 15 after the cast.
            seconds = levelTime % 60;
        

    }

    /// <summary>
    /// Level 0 gets 2000 s, levels 1 to 10 get 240 s and any other value 600 s. Because Start calls
    /// this, it overwrites any levelTime set in the inspector.
    /// </summary>
    void setLevelTime()
    {

        switch (GameConstants.activeLevel)
        {

            case 0: levelTime = 2000;
                break;
            case 1: levelTime = 240;
                break;
            case 2: levelTime = 240;
                break;
            case 3: levelTime = 240;
                break;
            case 4: levelTime = 240;
                break;
            case 5: levelTime = 240;
                break;
            case 6: levelTime = 240;
                break;
            case 7: levelTime = 240;
                break;
            case 8: levelTime = 240;
                break;
            case 9: levelTime = 240;
                break;
            case 10: levelTime = 240;
                break;
            default:
                levelTime = 600;
                break;
        }

        // Saved truncated to whole seconds.
        PlayerPrefs.SetInt("Time", (int)levelTime);

    }
}
