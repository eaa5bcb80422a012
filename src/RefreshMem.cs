using UnityEngine;

public class RefreshMem : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Runs when the blank scene loads, so the collection happens with little scene content
		// still alive.
		StopAllCoroutines();
		System.GC.Collect ();
	}
}
