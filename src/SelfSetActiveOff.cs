using UnityEngine;

/// <summary>
/// Deactivates after offTime seconds, then resets the timer so the next activation waits the full
/// time again.
/// </summary>
public class SelfSetActiveOff : MonoBehaviour
{
    public float offTime;
    private float tempTime;

    // Use this for initialization
    void Start()
    {
        tempTime = offTime;
    }

    // Update is called once per frame
    void Update()
    {
        offTime -= Time.deltaTime;

        if (offTime < 0) ActiveOff();
    }

    void ActiveOff()
    {
        offTime = tempTime;

        gameObject.SetActive(false);
    }
}
