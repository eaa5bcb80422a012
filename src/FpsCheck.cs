/*
 * Shows the frame rate in an on-screen label. Update counts frames, and once more than 0.5 s of
 * real time has passed it divides the count by the elapsed time, e.g. 30 frames over 0.52 s gives
 * 57.69.
 */
using UnityEngine;

public class FpsCheck : MonoBehaviour
{
    float lastInterval;
    int frames = 0;
    float fps;
    float updateInterval = 0.5f;
    // Use this for initialization
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    // Update is called once per frame
    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            fps = frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;
        }
    }

    void OnGUI()
    {
        GUILayout.Label("FPS: " + fps.ToString("f2"));
    }
}
