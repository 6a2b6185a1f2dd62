/*
 * Counts a timer down once per second and shows it on a UI text, either as plain seconds or as
 * mm:ss. While the value is zero it asks the gameplay handler for the level-fail dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TimeScript : MonoBehaviour
{
    private float minutes, seconds, temp;
    public Text TimerText;
    public float TimerVal;
    public bool mm_ss;
    public bool Stop;

    private float val = 1;


    // Use this for initialization
    void Start()
    {
        val = 1 / TimerVal;
        TimerText.text = TimerVal.ToString();
    }

    void OnEnable()
    {
        StartCoroutine(TimeCounter());
    }

    IEnumerator TimerStart()
    {
        yield return new WaitForSeconds(3);
        StartCoroutine(TimeCounter());
    }

    IEnumerator TimeCounter()
    {

        yield return new WaitForSeconds(1);
        if(!Stop)
        TimerVal--;
        if (mm_ss)
        {
            // For example, 125 gives 2 minutes and 5 seconds, shown as "02:05".
            minutes = Mathf.Floor(TimerVal / 60);
            seconds = TimerVal % 60;

            if (!Stop)
                TimerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
        else
        {
            if(!Stop)
            TimerText.text = TimerVal.ToString();

        }
        // Each tick starts the next one, so the count keeps going without a loop.
        StartCoroutine(TimeCounter());
    }

    void Update()
    {
        // This runs every frame, so the dialog call repeats for as long as the value stays at
        // zero.
        if (TimerVal == 0)
        {
            Gameplay_Script_Handler._Gameplay_Script_Handler.level_fail_dailoug();
        }
    }
}
