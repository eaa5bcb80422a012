using UnityEngine;

public class FollowCamera : MonoBehaviour {

	public Transform target;
	public Transform radarRotateObject;
	
	private Transform tr;
	
	// Use this for initialization
	void Start () {
	
		tr = GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void LateUpdate () {

		// Rotation eases at a rate of 12 per second while position snaps. This runs in LateUpdate
		// so it sees the target after it has moved.
		tr.rotation = Quaternion.Lerp(tr.rotation, target.rotation, Time.deltaTime * 12.0f);
		// This uses the raw quaternion y components, not angles; the lag is scaled by 1000 to
		// drive the radar tilt.
		radarRotateObject.localRotation = Quaternion.Euler(0,0,(tr.rotation.y - target.rotation.y)*1000);
		
		tr.position = target.position;

	}
}
