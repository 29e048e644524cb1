/*
 * Counts frames and, about once a second of real time, writes the average frame time and frame
 * rate to a label.
 */
using UnityEngine;

public class fps : MonoBehaviour
{
    public UILabel fpsLabel;

    private float lastInterval;
    private float frames = 0;
    private float updateInterval = 1;

    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {
        ++frames;

        float curTime = Time.realtimeSinceStartup;
        if (curTime > lastInterval + updateInterval)
        {
            // For example, 30 frames over 0.5 s gives 60 FPS, so ms is 16.7; the clamp keeps ms
            // finite.
            float fp = frames / (curTime - lastInterval);
            float ms = 1000 / Mathf.Max(fp, 0.00001f);

            fpsLabel.text = ms.ToString("f1") + "ms " + fp.ToString("f2") + "FPS";

            frames = 0;
            lastInterval = curTime;
        }
    }
}
