/*
 * Holds the launch animation ready. Awake hides the sound object, and Start disables every listed
 * tween so nothing plays on load. PlayAll re-enables the same tweens, turns the sound on and plays
 * the player's "open" animation.
 */
using UnityEngine;
using System.Security.Cryptography;

public class GameStartAnimation : MonoBehaviour
{
	public GameObject aniObject1;
	public GameObject aniObject2;
	public GameObject aniObject3;
	public GameObject playerObject;
	public GameObject aniObjectUi1;
	public GameObject aniObjectUi2;
	public GameObject spriteUi;
	public GameObject soundObject;

	// Use this for initialization
	
	void Awake ()
	{
		soundObject.SetActive (false);
	}

	void Start ()
	{
		aniObjectUi1.GetComponent<TweenPosition>().enabled = false;
		aniObjectUi2.GetComponent<TweenPosition>().enabled = false;
		aniObject1.GetComponent<TweenRotation>().enabled = false;
		
		aniObject3.GetComponent<TweenPosition>().enabled = false;
		
		aniObject2.GetComponent<TweenPosition>().enabled = false;
		aniObject2.GetComponent<TweenRotation>().enabled = false;

		spriteUi.GetComponent<TweenAlpha>().enabled = false;
	}

	public	void PlayAll()
	{
		soundObject.SetActive (true);
		aniObjectUi1.GetComponent<TweenPosition>().enabled = true;
		aniObjectUi2.GetComponent<TweenPosition>().enabled = true;
		aniObject1.GetComponent<TweenRotation>().enabled = true;

		aniObject3.GetComponent<TweenPosition>().enabled = true;

		aniObject2.GetComponent<TweenPosition>().enabled = true;
		aniObject2.GetComponent<TweenRotation>().enabled = true;
		spriteUi.GetComponent<TweenAlpha>().enabled = true;
		
		// Uses the legacy Animation component on the player, which must have a clip named "open".
		playerObject.animation.Play ("open");

	}


}
