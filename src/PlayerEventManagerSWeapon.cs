/*
 * Plays one of five assigned clips through this object's AudioSource, but only when sWeaponScene
 * is set.
 */
using UnityEngine;

public class PlayerEventManagerSWeapon : MonoBehaviour {

	public bool sWeaponScene;
	
	public AudioClip mountWeaponSet;
	public AudioClip launchSoundA;
	public AudioClip launchSoundB;
	public AudioClip launchSoundC;
	public AudioClip launchSoundD;

	public void MountWeaponSet()
	{
		if(sWeaponScene)
		{
			// Assigning a new clip and calling Play cuts off whatever this source was already
			// playing.
			audio.clip = mountWeaponSet;
			audio.Play();
		}
	}
	
	public void LaunchSoundA()
	{
		if(sWeaponScene)
		{
			audio.clip = launchSoundA;
			audio.Play();
		}
	}
	
	public void LaunchSoundB()
	{
		if(sWeaponScene)
		{
			audio.clip = launchSoundB;
			audio.Play();
		}
	}
	
	public void LaunchSoundC()
	{
		if(sWeaponScene)
		{
			audio.clip = launchSoundC;
			audio.Play();
		}
	}
	
	public void LaunchSoundD()
	{
		if(sWeaponScene)
		{
			audio.clip = launchSoundD;
			audio.Play();
		}
	}
}
