/*
 * Wraps two vertically scrolling frames so they loop endlessly: a frame that leaves the band
 * between posUnderY and frameB's starting height jumps to the other end. This script only wraps
 * positions and never moves the frames itself.
 */
using UnityEngine;

public class HUDFrameLoop : MonoBehaviour {

	public GameObject frameA;
	float firstPosXa;
	float firstPosYa;
	public GameObject frameB;
	float firstPosYb;
	float distAB;
	float posUnderY;

	void Start () 
	{
		firstPosXa = frameA.transform.position.x;
		firstPosYa = frameA.transform.position.y;

		firstPosYb = frameB.transform.position.y;
		distAB = firstPosYb - firstPosYa;
		// With frameA at y=0 and frameB at y=5, distAB is 5 and the band runs from -5 to 5, two
		// distAB tall.
		posUnderY = firstPosYa - distAB;
	}
	
	void Update () 
	{
		if(frameA.transform.position.y > firstPosYb)
		{
			// Wrapping also resets x to frameA's starting x and z to 0.
			frameA.transform.position = new Vector3(firstPosXa, posUnderY, 0);
		}
		else if(frameA.transform.position.y < posUnderY)
		{
			frameA.transform.position = new Vector3(firstPosXa, firstPosYb, 0);
		}

		if(frameB.transform.position.y > firstPosYb)
		{
			frameB.transform.position = new Vector3(firstPosXa, posUnderY, 0);
		}
		else if(frameB.transform.position.y < posUnderY)
		{
			frameB.transform.position = new Vector3(firstPosXa, firstPosYb, 0);
		}
	}
}
