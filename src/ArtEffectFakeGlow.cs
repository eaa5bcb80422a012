/*
 * Draws fake glow sprites for world points on a UI layer. In Start, ArtEffectFakeGlow calls
 * Intialize on each Point_Type, which spawns a clone of UIPointGlow tinted glowColor. After that,
 * one point is updated per LateUpdate in turn: it is projected to the screen, moved into UI
 * coordinates, faded by view angle and distance or by a raycast occlusion check, and scaled.
 * OnDestroy destroys the clones.
 */
using UnityEngine;

[System.Serializable]
public class Point_Type
{
	public bool useDistance = true;

	public float sizeX = 1;
	public float sizeY = 1;
	
	public Color glowColor = Color.white;
	
	[Range(1,5)]
	public float changeAmount = 1;

	private float distanceFactor = 0.1f;

	public GameObject glowPoint;
	private GameObject clonePointGlow;
	public float rotationZ;

	public bool fixedAlpha;
	
	private int hitCheck;
	private float tempAlpha;

	private Transform pointNormal;
	private float alphaVariable;

	private Vector3 directionCamera;
	private Vector3 directionNormal;
	private float distanceCN;

	private UITexture GlowTexture;

	public void Intialize(GameObject _instanceObj){

		if(!fixedAlpha){
			pointNormal = glowPoint.transform.FindChild("normal");
		}

		clonePointGlow = Object.Instantiate(_instanceObj, Camera.main.WorldToScreenPoint(glowPoint.transform.position), Quaternion.Euler(0,0,rotationZ)) as GameObject;

		GlowTexture = clonePointGlow.gameObject.GetComponent<UITexture>();
		clonePointGlow.gameObject.GetComponent<UITexture>().color = glowColor;

		// With glowColor alpha 1 and changeAmount 2, alphaVariable is 1, so the fade by angle and
		// distance is twice as steep as with changeAmount 1.
		alphaVariable = 0.5f * glowColor.a * changeAmount;

		tempAlpha = 0;
	}

	public void UpdateValue(GameObject mainCamera, float screenHalfW, float screenHalfH, float ratioWH, bool isCollide) {
		
		float fovFactor = mainCamera.camera.fieldOfView * 0.02f; 

		directionCamera = mainCamera.transform.position - glowPoint.transform.position;
		// Distance is scaled by 0.1, so a point 30 units away gives 3; a field of view of 60 gives
		// fovFactor 1.2.
		float distCam = directionCamera.magnitude * distanceFactor;

		Vector3 glowPos = Camera.main.WorldToScreenPoint(glowPoint.transform.position);

		// Screen pixels become offsets from the screen centre, scaled to a 720-high UI; on a
		// 1080-high screen, pixel y 1080 maps to 360.
		clonePointGlow.transform.localPosition = new Vector3((glowPos.x - screenHalfW) * ratioWH,
		                                             (glowPos.y - screenHalfH) * ratioWH, 0f);

		// A negative depth means the point is behind the camera, so the sprite is hidden and its
		// scale is left as it was.
		if(glowPos.z < 0){
			GlowTexture.alpha = 0f;
			return;
		}

		if(isCollide){
			CheckColliderValue(distCam);
		}else{
			ReckoningAlpha(distCam);
		}
		
		if(useDistance){
			clonePointGlow.transform.localScale = new Vector3(sizeX / (distCam*fovFactor),
			                                          sizeY / (distCam*fovFactor), 0f);
		}else{
			clonePointGlow.transform.localScale = new Vector3(sizeX, sizeY, 0f);
		}

	}
	
	public void ReckoningAlpha(float _distCam){

		if(!fixedAlpha){
			directionNormal = (pointNormal.position - glowPoint.transform.position).normalized;
			// distanceCN runs from 0, when the normal points at the camera, to 2, when it points
			// away; alpha 1, distanceCN 0.5, alphaVariable 0.5 and distCam 3 give 1 - 0.525 =
			// 0.475.
			distanceCN = (directionCamera.normalized - directionNormal).magnitude;
			GlowTexture.alpha = glowColor.a - distanceCN*alphaVariable*_distCam*0.7f;
		}else{
			GlowTexture.alpha = glowColor.a;
		}

	}

	public void CheckColliderValue(float _distCam){

		RaycastHit hit;
		if(Physics.Raycast(glowPoint.transform.position, directionCamera, out hit, 300f)){
			// The alpha to fade back up to is saved only when the point first becomes blocked.
			if(hitCheck == 0) tempAlpha = GlowTexture.alpha;
			hitCheck = 1;
		}else if(hitCheck == 1){
			hitCheck = 2;
		}
		
		// hitCheck 0 uses the angle-based alpha, 1 fades out by 0.08 per update while blocked, and
		// 2 fades back to the saved alpha and then returns to 0.
		switch(hitCheck){
		case 1:
			if(GlowTexture.alpha > 0){
				GlowTexture.alpha -= 0.08f;
			}
			break;
		case 2:
			if(GlowTexture.alpha < tempAlpha){
				GlowTexture.alpha += 0.08f;
			}else{
				hitCheck = 0;
			}
			break;
		default :
			ReckoningAlpha(_distCam);
			break;
		}

	}

	public void DestroyGlowObject(){

		if(null != clonePointGlow)
		{
			GameObject.DestroyObject(clonePointGlow, 0f);
		}

	}
	
}

public class ArtEffectFakeGlow : MonoBehaviour {

	public const float NGUI_HEIGHT = 720f;

	public bool m_nbColliderCheck;
	public GameObject UIPointGlow;
	
	public Point_Type[] PointType;

	private GameObject mainCamera;


	//--------------------------------------------
	private float screenH;
	private float ratioWH;
	private float m_nScreenHalfW;
	private float m_nScreenHalfH;

	private int m_nUpdateIdx = 0;

	private float cameraFov = 50;
	//--------------------------------------------
	
	void Start () {

		float screenWidthF = (float)Screen.width;
		float screenHeightF = (float)Screen.height;

		ratioWH = NGUI_HEIGHT / screenHeightF;
		m_nScreenHalfW = screenWidthF * 0.5f;
		m_nScreenHalfH = screenHeightF * 0.5f;


		mainCamera = Camera.main.gameObject;
		cameraFov = mainCamera.camera.fieldOfView;


		for(int i =0; i < PointType.Length ; i ++){
			PointType[i].Intialize(UIPointGlow);
		}

	}
	
	void LateUpdate () {

		// Only one point is updated per frame, so with four points each is updated every fourth
		// frame; PointType needs at least one entry.
		PointType[m_nUpdateIdx].UpdateValue(mainCamera, m_nScreenHalfW, m_nScreenHalfH, ratioWH, m_nbColliderCheck);
		
		m_nUpdateIdx++;
		
		if(m_nUpdateIdx >= PointType.Length) m_nUpdateIdx = 0;

	}

	public void OnDestroy(){

		for(int i =0; i < PointType.Length ; i ++){
			PointType[i].DestroyGlowObject();
		}

	}
}
