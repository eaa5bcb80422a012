/*
 * Copies refTransform's world rotation each frame, after all Update calls.
 */
using UnityEngine;

public class TrackingRotation : MonoBehaviour 
{
	Transform thisTransform;
	public Transform refTransform;
	
	void Awake()
	{
		thisTransform = transform;	
	}
	
	void LateUpdate ()
	{
		thisTransform.rotation = refTransform.rotation;
	}
}
