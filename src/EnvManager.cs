/*
 * Chooses one lighting look in Awake: practice, daytime or night, with stages 7 and 10 getting
 * their own daytime fog. Each look sets the scene-wide ambient light and linear fog through
 * RenderSettings, tints the sky material and usually the camera background, and destroys the
 * objects belonging to the other looks, like the headlight and black start object by day.
 */
using UnityEngine;

public class EnvManager : MonoBehaviour {
	public Camera playerCamera;

	public GameObject dayObject;
	public GameObject nightObject;
	public GameObject skyObject;
	public GameObject headLight;
	public GameObject flareSun;
	public GameObject startWhite;
	public GameObject startBlack;
	public GameObject flareHor;
	// Use this for initialization
	void Awake () {
		// Practice mode ignores the night flag entirely.
		if (!ProjectDataControl.practiceMode) {
			if (!ProjectDataControl.nightMode) {
				RenderSettings.ambientLight = new Color (0.772f, 0.772f, 0.772f, 255f / 255f);
				RenderSettings.fog = true;
				RenderSettings.fogMode = FogMode.Linear;
				skyObject.renderer.material.color = new Color(0.963f,0.948f,0.928f,255f/255f);
				Destroy (nightObject);
				Destroy (headLight);
				Destroy (startBlack);
				// Stage 7 destroys the sky and horizon flare and sets the camera background to the
				// fog colour.
				if (ProjectDataControl.currentStageNum == 7){
					RenderSettings.fogColor = new Color (0.768f, 198f/255f, 199f/255f, 255f/255f);
					// A negative start distance means fog already applies at the camera, reaching
					// full density at 45 units.
					RenderSettings.fogStartDistance = -3;
					RenderSettings.fogEndDistance = 45;
					playerCamera.backgroundColor = new Color (0.768f, 198f/255f, 199f/255f, 255f/255f);
					Destroy(skyObject);
					Destroy(flareHor);
				}
				else if(ProjectDataControl.currentStageNum == 10){
					RenderSettings.fogColor = new Color (191f/255f, 186f/255f, 185f/255f, 255f/255f);
					RenderSettings.fogStartDistance = 90;
					RenderSettings.fogEndDistance = 260;
				}
				else{
					RenderSettings.fogColor = new Color (196f/255f, 192f/255f, 186f/255f, 255f/255f);
					RenderSettings.fogStartDistance = 20;
					RenderSettings.fogEndDistance = 105;
					playerCamera.backgroundColor = new Color(116f/255f,163f/255f,186f/255f,255f/255f);
				}
			} else {
				// Night uses a dark ambient light and one shared colour for the sky tint and
				// camera background.
				RenderSettings.ambientLight = new Color (0.155f, 33f / 255f, 0.164f, 255f / 255f);
				RenderSettings.fog = true;
				RenderSettings.fogColor = new Color (35f / 255f, 27f / 255f, 38f / 255f, 255f / 255f);
				RenderSettings.fogMode = FogMode.Linear;
				RenderSettings.fogStartDistance = 25f;
				RenderSettings.fogEndDistance = 65f;
				skyObject.renderer.material.color = new Color(44f/255f,0.134f,47f/255f,255f/255f);
				playerCamera.backgroundColor = new Color(44f/255f,0.134f,47f/255f,255f/255f);
				Destroy(dayObject);
				Destroy (flareSun);
				Destroy(startWhite);
			}
		} else {
			// Practice repeats the ordinary day settings except that fog ends at 110 rather than
			// 105.
			RenderSettings.ambientLight = new Color (0.772f, 0.772f, 0.772f, 255f / 255f);
			RenderSettings.fog = true;
			RenderSettings.fogColor = new Color (196f / 255f, 192f / 255f, 186f / 255f, 255f / 255f);
			RenderSettings.fogMode = FogMode.Linear;
			RenderSettings.fogStartDistance = 20;
			RenderSettings.fogEndDistance = 110;

			skyObject.renderer.material.color = new Color(0.963f,0.948f,0.928f,255f/255f);
			playerCamera.backgroundColor = new Color(116f/255f,163f/255f,186f/255f,255f/255f);
			Destroy(nightObject);
			Destroy (headLight);
			Destroy (startBlack);
		}
                
	}

}
