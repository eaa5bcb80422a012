/*
 * Once startDelay has counted down, fades the material's alpha by speed per second from its
 * starting color, stopping at 1 when speed is positive and at 0 otherwise.
 */
using UnityEngine;

public class AlphaChange : MonoBehaviour {

	public float speed;
	public float startDelay;

	private bool doBreak;
	private Color firstColor;

	// Use this for initialization
	void Start () {

		firstColor = gameObject.renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () {

		if(!doBreak)
		{
			startDelay = startDelay - Time.deltaTime;
			
			if(startDelay < 0)
			{
				gameObject.renderer.material.color = new Color(firstColor.r, firstColor.g, firstColor.b, firstColor.a = firstColor.a + Time.deltaTime * speed);
				
				if(speed > 0)
				{
					if(firstColor.a >= 1)
					{
						doBreak = true;
					}
				}
				else if(firstColor.a <= 0)
				{
					doBreak = true;
				}
			}
		}
	}
}
