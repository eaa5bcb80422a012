/*
 * Turns on the thanks-to object's position tween when asked.
 */
using UnityEngine;

public class StaffManager : MonoBehaviour {
	public GameObject thanksTo;

	public void TweenOn()
	{
		thanksTo.transform.GetComponent<TweenPosition>().enabled = true;
	}
}
