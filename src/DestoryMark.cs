/*
 * Hides this object destroyTime seconds after each enable and sets its local z to
 * ProjectDataControl.meleeMarkZ; disabling cancels the pending hide.
 */
using UnityEngine;

public class DestoryMark : MonoBehaviour
{
	public float destroyTime = 0.3f;

	void OnEnable()
	{
		Invoke("Destroy", destroyTime);
		Vector3 tr = transform.localPosition;
		tr.z = ProjectDataControl.meleeMarkZ;
		transform.localPosition = tr;
	}

	void Destroy()
	{	
		gameObject.SetActive(false);
	}

	void OnDisable()
	{
		CancelInvoke();
	}
}
