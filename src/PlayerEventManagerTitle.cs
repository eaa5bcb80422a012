/*
 * Plays a footstep sound when sound is on and always spawns a dust effect, switching feet on each
 * call.
 */
using UnityEngine;

public class PlayerEventManagerTitle : MonoBehaviour {

	public AudioSource playerFootstep;
	
	public GameObject effectDust;
	public GameObject footL;
	public GameObject footR;
	
	bool soundOn = true;
	
	bool _left = true;
	
	public void SoundPlayFootstep()
	{
		if(soundOn)
		{
			playerFootstep.Play();
		}
		
		// The first call spawns at footR; every call flips _left. The rotation is always taken
		// from footL.
		if(_left == true)
		{
			_left = !_left;
			Instantiate(effectDust, footR.transform.position, footL.transform.rotation);
		}
		else
		{
			_left = !_left;
			Instantiate(effectDust, footL.transform.position, footL.transform.rotation);
		}
	}
	
	/// <summary>
	/// Only the sound depends on this flag; dust still spawns when it is false.
	/// </summary>
	void SoundOn(bool b)
	{
		soundOn = b;
	}
}
