/*
 * Plays this object's AudioSource delayTime seconds after Start.
 */
using UnityEngine;

public class SoundOnDelay : MonoBehaviour
{
    public float delayTime;
    // Use this for initialization
    void Start()
    {
        Invoke("SoundOn", delayTime);
    }

    void SoundOn()
    {
        this.gameObject.audio.Play();
    }
}
