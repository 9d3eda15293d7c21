/*
 * Shows a frame rate in the attached GUIText, averaged over each short interval, with a running
 * mean of those interval figures, coloured by speed.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour {

    float accum = 0.0f;
    int frames = 0;
    float timeleft;
    float numFrames = 0.0f;
    float valFrames = 0.0f;
    public float updateInterval = 0.01f;

    void Start()
    {
		
        if (!guiText) {
            Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }

        timeleft = updateInterval;
    }

    void Update()
    {
		timeleft -= Time.deltaTime;
        // Each frame adds its own rate scaled by timeScale; a deltaTime of 0.02 at timeScale 1
        // adds 50.
        accum += Time.timeScale / Time.deltaTime;
        frames++;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            numFrames++;
            valFrames += fps;
            string format = System.String.Format("{0:F2} FPS", fps);
            // AVG is the mean of every interval's fps since start, printed without fixed decimals.
            guiText.text = format + "  AVG: " + (valFrames / numFrames);

            // Below 10 is red, 10 to under 30 yellow, 30 and above green.
            if (fps < 10)
                guiText.material.color = Color.red;
            else if (fps < 30)
                guiText.material.color = Color.yellow;
            else
                guiText.material.color = Color.green;
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
