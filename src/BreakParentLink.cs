/*
 * Detaches this object from its parent delayTime seconds after Start runs.
 */
using UnityEngine;

public class BreakParentLink : MonoBehaviour {

	public float delayTime;

	// Use this for initialization
	void Start () {
	
		Invoke("BreakLink", delayTime);
	}

	void BreakLink()
	{
		gameObject.transform.parent = null;
	}
}
