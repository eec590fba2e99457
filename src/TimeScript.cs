/*
 * Counts scaled play time and writes it as minutes and seconds to a text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeScript : MonoBehaviour
{
    public float totalTime = 0.0F;
    public Text timer;
    void Update()
    {
        totalTime += Time.deltaTime;
        UpdateLevelTimer(totalTime);
    }

    public void UpdateLevelTimer(float totalSeconds)
    {
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        int seconds = Mathf.RoundToInt(totalSeconds % 60f);

        // Rounding can reach 60; for example, 59.6 s gives 0 minutes and 60 seconds, which this
        // rolls into 1:00.
        if (seconds == 60)
        {
            seconds = 0;
            minutes++;
        }

        timer.text = minutes.ToString("0") + ":" + seconds.ToString("00");
    }

}
