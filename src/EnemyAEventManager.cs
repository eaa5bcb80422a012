/*
 * Plays the assigned footstep AudioSource whenever SoundPlayFootstep is invoked.
 */
using UnityEngine;

public class EnemyAEventManager : MonoBehaviour {
	public AudioSource footstep;

	public void SoundPlayFootstep () {
		footstep.Play();
	}
}
