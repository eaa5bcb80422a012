/*
 * Keeps one flat shadow under each foot. Each frame, each shadow copies the body rotation and sits
 * at its foot's x and z at height 0.01. It is black, and it fades as the foot rises.
 */
using UnityEngine;

public class ShadowEnemyA : MonoBehaviour
{
    Transform thisTransform;
    public GameObject shadowL;
    public GameObject shadowR;
    public Transform transformFootL;
    public Transform transformFootR;
    
    public float firstAlpha = 1.0f;
	
	float aplhaL = 1.0f;
    float aplhaR = 1.0f;
    void Awake()
    {
        thisTransform = transform;
    }

    void Start()
    {
        aplhaL = firstAlpha;
        aplhaR = firstAlpha;
    }

    void Update()
    {
        //왼발
        shadowL.gameObject.transform.rotation = thisTransform.rotation;
        shadowL.gameObject.transform.position = new Vector3(transformFootL.position.x, 0.01f, transformFootL.position.z);
        // Alpha is firstAlpha minus 0.4 times the foot height. With firstAlpha 1, a foot at y 0.5
        // gives 0.8 and a foot at 2.5 gives 0.
        shadowL.gameObject.renderer.material.color = new Color(0f, 0f, 0f, aplhaL-transformFootL.position.y * 0.4f);

        //오른발
        shadowR.gameObject.transform.rotation = thisTransform.rotation;
        shadowR.gameObject.transform.position = new Vector3(transformFootR.position.x, 0.01f, transformFootR.position.z);
        shadowR.gameObject.renderer.material.color = new Color(0f, 0f, 0f, aplhaR-transformFootR.position.y * 0.4f);

    }
}
