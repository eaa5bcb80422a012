/*
 * Plays a footstep sound and turns on the eye's TweenRotation for 0.3 s, unless sound has been
 * switched off.
 */
using UnityEngine;
using System.Collections;

public class PlayerEventManager : MonoBehaviour {

	public AudioSource playerFootstep;
	public GameObject eyeObject;
	
	bool soundOn = true;

	// Use this for initialization
	void Start () {
		eyeObject.GetComponent<TweenRotation>().enabled = false;
	}
	
	public void SoundPlayFootstep()
	{
		if(soundOn)
		{
			playerFootstep.Play();
			eyeObject.GetComponent<TweenRotation>().enabled = true;
			// Each step starts its own timer, so an earlier timer can switch the tween off less
			// than 0.3 s after a later step.
			StartCoroutine(TweenDisable());
		}
	}
	
	IEnumerator TweenDisable()
	{
		yield return new WaitForSeconds(0.3f);
		eyeObject.GetComponent<TweenRotation>().enabled = false;
	}
	
	/// <summary>
	/// Sets the flag that gates both the footstep sound and the eye tween.
	/// </summary>
	void SoundOn(bool b)
	{
		soundOn = b;
	}
}
