/*
 * Runs a paid area strike. BomberOn checks and deducts the score and starts ProcessBomb.
 * ProcessBomb moves this object to the player, then steps through a countdown, an animation, a
 * timed damage window and cleanup. Enemies take damage only through OnTriggerEnter, and only while
 * the collider is enabled, which ProcessBomb limits to a few seconds. The object hides itself in
 * Start and again at the end of the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BomberControl : MonoBehaviour {
	public GameObject targetMark;
	public GameObject aniGroup;
	public GameObject effectExp;
	public GameObject playerObject;
	public int cost = 1200;
	
	public UILabel labelMessage;
	
	public float aniTime = 2.0f;
	public float damagePower = 500f;
	
	private GameObject gameManager;
	
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameController");
		GetComponent<Collider>().enabled = false;
		targetMark.SetActive(false);
		effectExp.SetActive(false);
		gameObject.SetActive(false);
	}

	public void BomberOn () {
		// The comparison is strict: with the default cost of 1200, a score of exactly 1200 is
		// refused.
		if (ProjectDataControl.scoreSum > cost) {
			// The object is activated before StartCoroutine, because a coroutine cannot start on
			// an inactive object.
			gameObject.SetActive(true);
			aniGroup.SetActive(false);
			gameManager.SendMessage("subtractScore", cost);
			gameManager.SendMessage("ButtonDisibleSec", 2);
			labelMessage.text = "..2";
			StartCoroutine("ProcessBomb");
		} else {
			labelMessage.text = "LACK OF MONEY";
		}
	}
	
	IEnumerator ProcessBomb() {
		// Copies the player's pose at this moment, so the strike stays here even if the player
		// moves on.
		gameObject.transform.position = playerObject.transform.position;
		gameObject.transform.rotation = playerObject.transform.rotation;
		targetMark.SetActive(true);
		GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(1.0f);
		labelMessage.text = ".1";
		yield return new WaitForSeconds(1.0f);
		labelMessage.text = "BOMBING";
		aniGroup.SetActive(true);
		yield return new WaitForSeconds(aniTime);
		// With the defaults, the collider opens 4 seconds after BomberOn (1 + 1 + aniTime 2) and
		// stays open for 3 seconds; the whole run takes 15 seconds.
		GetComponent<Collider>().enabled = true;
		effectExp.SetActive(true);
		targetMark.SetActive(false);
		yield return new WaitForSeconds(3.0f);
		GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(8.0f);
		GetComponent<Collider>().enabled = false;
		effectExp.SetActive(false);
		aniGroup.SetActive(false);
		gameObject.SetActive(false);
		StopCoroutine("ProcessBomb");
	}
	
	void OnTriggerEnter(Collider Coll) {
		if (Coll.CompareTag("Enemy")) {
			Coll.gameObject.SendMessage("ApplyDamage", (int)damagePower);
		}
    }
}
