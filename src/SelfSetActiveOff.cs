using UnityEngine;

/// <summary>
/// Deactivates after offTime seconds, then resets the timer so the next activation waits the full
/// time again.
/// </summary>
public class SelfSetActiveOff : MonoBehaviour
{
    public float offTime;
    private float startOffTime;

    // Use this for initialization
    void Start()
    {
        startOffTime = offTime;
    }

    // Update is called once per frame
    void Update()
    {
        offTime -= Time.deltaTime;

        if (offTime < 0) ActiveOff();
    }

    void ActiveOff()
    {
        offTime = startOffTime;

        gameObject.SetActive(false);
    }
}
