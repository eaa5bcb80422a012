using UnityEngine;

public class AddForceObject : MonoBehaviour {

	public float speed = 1f;

	// Use this for initialization
	void Start () {

		// This force is applied once, in ForceMode.Force, for a single physics step along the
		// facing direction.
		rigidbody.AddForce(transform.forward * speed);
	}
}
