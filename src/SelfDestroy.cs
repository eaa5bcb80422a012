/*
 * Destroys its own GameObject destoryTime seconds after Start.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour {

	public float destoryTime;
	
	void Start () 
	{
		Destroy(gameObject, destoryTime);	
	}
}
