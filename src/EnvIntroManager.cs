/*
 * Keeps either the single night object or the five day objects, depending on the shared night
 * flag, and destroys the rest.
 */
using UnityEngine;

public class EnvIntroManager : MonoBehaviour {

	public GameObject dayObject1;
	public GameObject dayObject2;
	public GameObject dayObject3;
	public GameObject dayObject4;
	public GameObject dayObject5;
	public GameObject nightObject1;

	// Use this for initialization
	void Awake () {
		// Runs in Awake, so before any Start.
		if (!ProjectDataControl.nightMode) {
			Destroy(nightObject1);
		} else {
			Destroy(dayObject1);
			Destroy(dayObject2);
			Destroy(dayObject3);
			Destroy(dayObject4);
			Destroy(dayObject5);
		}
	}
}
