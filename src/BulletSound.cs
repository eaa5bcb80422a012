/*
 * On spawn, rolls a number from 1 to 4 and activates one of three hit-sound objects; a roll of 4
 * activates none.
 */
using UnityEngine;

public class BulletSound : MonoBehaviour {
	public GameObject soundHit1;
	public GameObject soundHit2;
	public GameObject soundHit3;
	// Use this for initialization
	
	void Start () {
		int i = Random.Range(1, 5);
		if (i == 1) {
			soundHit1.SetActive(true);
		} else if (i == 2) {
			soundHit2.SetActive(true);
		} else if (i == 3) {
			soundHit3.SetActive(true);
		}		
	}
}
