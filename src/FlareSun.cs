/*
 * Each LateUpdate, places this element over sunObj's screen point, in units where the screen
 * height spans 720 and the centre is zero; when sunObj is behind the camera (z <= 0), the element
 * is parked at -5000,-5000.
 */
using UnityEngine;

public class FlareSun : MonoBehaviour
{
	Transform thisTransform;
	public Transform sunObj;
	float screenH;
	float ratioWH;
	float shiftW, shiftH;

	void Awake()
	{
		thisTransform = transform;
	}
	
	void Start()
	{
		float w = Screen.width;
		float h = Screen.height;
		// Works out to 720/h, the same factor as screenH; on a 1280x720 screen both are 1.
		ratioWH = 720f * (w / h) / w;
		screenH = 720f / h;
		shiftW = w / 2;
		shiftH = h / 2;
	}

	void LateUpdate()
	{
		Vector3 objWc = Camera.main.WorldToScreenPoint(sunObj.position);
		thisTransform.localPosition = new Vector3((objWc.x - shiftW) * ratioWH, (objWc.y - shiftH) * screenH, 0f);
		if(objWc.z > 0)
		{
			thisTransform.localPosition = new Vector3((objWc.x - shiftW) * ratioWH, (objWc.y - shiftH) * screenH, 0f);
		}
		else
		{
			thisTransform.localPosition = new Vector3(-5000, -5000, 0);
		}
	}
	
	void GetTargetTransform(Transform _target)
	{
		sunObj = _target;
	}
}
