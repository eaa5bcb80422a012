/*
 * Each frame, moves this reticle to targetTransform's screen point using scale factors read once
 * from ProjectDataControl, and lines moveV up with its height and moveH with its x. With no
 * target, the object deactivates itself.
 */
using UnityEngine;

public class GunAimHUD : MonoBehaviour
{
	Transform thisTransform;
	public Transform targetTransform;
	public GameObject moveH;
	public GameObject moveV;
	float screenH;
	float ratioWH;
	float shiftW, shiftH;
	
	void Awake()
	{
		thisTransform = transform;
	}
	
	void Start()
	{
		// These factors are read only once, so ProjectDataControl must already hold them when
		// Start runs.
		shiftW = ProjectDataControl.shiftW;
		shiftH = ProjectDataControl.shiftH;
		screenH = ProjectDataControl.screenH;
		ratioWH = ProjectDataControl.ratioWH;
	}

	void Update()
	{
		if(targetTransform != null)
		{
			Vector3 objWc = Camera.main.WorldToScreenPoint(targetTransform.position);
			thisTransform.localPosition = new Vector3((objWc.x - shiftW) * ratioWH, (objWc.y - shiftH) * screenH, 0f);
			moveV.transform.position = new Vector3(0, thisTransform.position.y, 0);
			moveH.transform.position = new Vector3(thisTransform.position.x, moveH.transform.position.y, 0);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Message handler that sets the target; a null target turns the reticle off on the next
	/// Update.
	/// </summary>
	void GetTargetTransform(Transform _target)
	{
		targetTransform = _target;
	}
}
