/*
 * Drives the level clock once the saved "Levels" value is at least 2. In a "Levels" mode it counts
 * down from that level's entry in TotalTime and fails the game when it reaches zero. In an
 * "Endless" mode it counts up from zero. Each tick is a coroutine that waits one second and then
 * starts the next one, so the clock runs until Stop halts every coroutine on this component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Timer : MonoBehaviour
{
    public static Timer GlobalRefrence;

    public static Timer Instance
    {
        get
        {
            if (GlobalRefrence == null)
            {
                GlobalRefrence = FindObjectOfType<Timer>();
            }
            return GlobalRefrence;
        }
    }

    public Text TimerText;
    [Space(5)]
    [Header("Total Time in Levels")]
    [Space(3)]
    public int[] TotalTime;
    public GameObject TimerBtn;

    [HideInInspector]
    public int x;

    void Start()
    {


        if (PlayerPrefs.GetInt("Levels") >= 2)
        {
            TimerBtn.SetActive(true);
            if (PlayerPrefs.GetString("Mode").Contains("Levels"))
            {
                // Levels are numbered from 1, so level 3 reads TotalTime[2].
                x = TotalTime[GameManager.Instance.CurrentLevel - 1];
                StartCoroutine(TimerFunction());
            }
            else if (PlayerPrefs.GetString("Mode").Contains("Endless"))
            {
                x = 0;
                StartCoroutine(TimerStatus());
            }
            
        }
    }

    void FailOnLessTime()
    {
        // Fires only when x is exactly 0, so the failure happens once. Later ticks go negative
        // unless Stop is called.
        if (x == 0)
        {
            GameManager.Instance.GameFailed();
            Debug.Log("<b><color=green> TimeUp </color></b>");
        }
    }

    IEnumerator TimerFunction()
    {
        yield return new WaitForSeconds(1f);
        x--;
        TimerText.text = ":" + x.ToString();
        // The next tick is already scheduled before the zero check runs.
        StartCoroutine(TimerFunction());
        FailOnLessTime();
    }
    IEnumerator TimerStatus()
    {
        yield return new WaitForSeconds(1f);
        x++;
        TimerText.text = ":" + x.ToString();
        StartCoroutine(TimerStatus());
    }

    public void Stop()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Restarts the count-up chain from the current x.
    /// </summary>
    public void start()
    {
        StartCoroutine(TimerStatus());
    }
}
