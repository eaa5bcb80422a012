/*
 * Turns touch input into camera control. Outside the title scene and in mode 0, a one-finger drag
 * tilts rotateObject about world X and spins rotateObject2 about world Y. A two-finger pinch
 * changes this camera's field of view between 9 and 18. In the title scene only the spin applies,
 * in the opposite direction.
 */
using UnityEngine;




public class PinchZoom : MonoBehaviour
{
	public bool titleScene; 
    public float rotationSpeed = 0.1f;
    private float ratioScreen = 1f;
    public GameObject rotateObject;
    private Quaternion startRotation;
    public GameObject rotateObject2;
		
	//=====================【カメラ】
	public float perspectiveZoomSpeed = 0.5f;	
	private float currentFov;
    private float startFov;
    private Vector3 startPosition;
    

    void Start()
    {
        // Scales drag speed by screen width against 1200 pixels. A screen 2400 wide gives 2, so a
        // drag across the same share of the screen turns the same amount.
        ratioScreen = (float)Screen.width / 1200f;
        startPosition = rotateObject.transform.position;
        startRotation = rotateObject.transform.rotation;
        startFov = camera.fieldOfView;
        currentFov = camera.fieldOfView;
    }

    /// <summary>
    /// Any mode other than 0 stops all touch handling outside the title scene.
    /// </summary>
    int cameraMode = 0;
    // Update is called once per frame
    void Update()
    {
		
		if(titleScene == false)
        {
            if (cameraMode == 0)
            {
                if (Input.touchCount == 1)
                {
                   
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
                        rotateObject.transform.Rotate(-deltaPos.y * rotationSpeed * ratioScreen * Time.deltaTime, 0f, 0, Space.World);
                        rotateObject2.transform.Rotate(0, -deltaPos.x * rotationSpeed * ratioScreen * Time.deltaTime, 0f, Space.World);
                    }
                }
                else if (Input.touchCount == 2)
                {
				
                    Touch touchZero = Input.GetTouch(0);
                    Touch touchOne = Input.GetTouch(1);

                    //--------------------【zoom】
                    //タッチ前のベクトルを算出する
                    Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                    Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                    //タッチ前とタッチ後の差分のベクトルの長さを算出して距離を求める
                    float prevTouchDistance = (touchZeroPrevPos - touchOnePrevPos).magnitude;

                    //2cpuチ時のベクトルの差分の長さを算出して、距離を求める
                    float touchDistance = (touchZero.position - touchOne.position).magnitude;

                    // Positive when the fingers close in, so the field of view grows. Going from
                    // 300 to 280 pixels apart gives 20, then times perspectiveZoomSpeed and
                    // deltaTime.
                    float deltaMagnitude = prevTouchDistance - touchDistance;
			        camera.fieldOfView += deltaMagnitude * perspectiveZoomSpeed * Time.deltaTime;
				    camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, 9f, 18f);
				
				    // At field of view 9 the lift is (17 - 9) * 0.06 = 0.48 units above
				    // startPosition. At 17 or more the position is left as it was.
				    if(camera.fieldOfView < 17f)
                    {
                        rotateObject.transform.position = startPosition + new Vector3(0f,(17f - camera.fieldOfView) * 0.06f,0f);
                    }
                }

                // localRotation.x is the quaternion x component, about sin(angle / 2) for a tilt
                // about X alone. -0.12 is roughly -13.8 degrees and 0.5 is 60 degrees, so the tilt
                // is snapped back into about -13.7 to 60 degrees.
                if (rotateObject.transform.localRotation.x < -0.12f)
                {
                    rotateObject.transform.localRotation = Quaternion.Euler(-13.7f, 0f, 0f);
                }
                else if (rotateObject.transform.localRotation.x > 0.5f)
                {
                    rotateObject.transform.localRotation = Quaternion.Euler(60f, 0f, 0f);
                }
            }
        }
		else 
		{
						
			if (Input.touchCount == 1)
            {
               
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
                    rotateObject2.transform.Rotate(0, deltaPos.x * rotationSpeed * ratioScreen * Time.deltaTime, 0f, Space.World);
                }
            }
		}
    }

    void ChangeCameraMode(int i)
    {
        cameraMode = i;

        // Only mode 1 restores the position, rotation and field of view saved in Start.
        if (i == 1)
        {
            rotateObject.transform.position = startPosition;
            rotateObject.transform.rotation = startRotation;
            camera.fieldOfView = startFov;
        }
    }
}
