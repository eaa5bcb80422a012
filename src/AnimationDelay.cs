/*
 * Waits delayAniTime seconds after Start, then plays the "Take 001" animation at normal speed 1.
 */
using UnityEngine;
using System.Collections;

public class AnimationDelay : MonoBehaviour {

	public float delayAniTime;

	// Use this for initialization
	void Start () {
		StartCoroutine(WaitSecAni(delayAniTime));
	}

	IEnumerator WaitSecAni(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		transform.animation["Take 001"].speed = 1.0f;
		transform.animation.Play("Take 001");
	}
}
