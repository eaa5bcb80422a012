/*
 * Steers an object toward the target given through TrackingOn. Each frame it turns part of the way
 * toward the target, moves forward at 0.2 units a second and bobs by a cosine of its distance.
 * Within 0.08 units it swaps the target for playerSadIcon briefly, shows its Explosion child and
 * destroys itself.
 */
using UnityEngine;

public class TrackingOject : MonoBehaviour 
{
	Transform thisTransform;
	
	GameObject targetObject;
	
	public GameObject playerSadIcon;

    public GameObject explosion;
	
	bool trackingOn;
	
	Vector3 direction;
	float distance;
	
	float _random;
	
	void Awake()
	{
		thisTransform = transform;
	}
	
	void Start () 
	{
        explosion = thisTransform.FindChild("Explosion").gameObject;
        explosion.SetActive(false);

		// Scales the bob per object, so separate instances sway differently.
		_random = Random.Range(0.001f, 0.05f);
		
		// The 5 s lifetime applies only if TrackingOn arrived before Start. Otherwise only a hit
		// or DestorySelf removes the object.
		if(trackingOn == true) Destroy(this.gameObject, 5f);
	}
	
	void Update()
	{
		if(trackingOn == true)
		{
			direction = targetObject.transform.position - thisTransform.position;
			distance = direction.magnitude;
			
			//방향 변경
			thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, Quaternion.LookRotation(direction), Time.deltaTime);
		
			//중심으로 이동
			thisTransform.Translate(Vector3.forward * Time.deltaTime * 0.2f);
			
			//출렁출렁
			thisTransform.Translate(Vector3.up * Mathf.Cos(distance * 7) * Time.deltaTime * _random);
			
			//타겟에 충돌했으면
			if(distance < 0.08f)
			{
				Hit();
				// One hit only: the face comes back 0.18 s later, before the destroy at 0.2 s.
				trackingOn = false;

                explosion.SetActive(true);
                Destroy(gameObject, 0.2f);
			}
						
		}
	}
	
	void Hit()
	{
		// While the icon is showing, further hits change nothing, so overlapping hits count once.
		if(playerSadIcon.activeSelf == false )
        {
            playerSadIcon.SetActive(true);
            targetObject.SetActive(false);

            Invoke("ReturnPlayerFace", 0.18f);
        }
	}

    void ReturnPlayerFace()
    {
        playerSadIcon.SetActive(false);
        targetObject.SetActive(true);
        CancelInvoke("ReturnPlayerFace");
    }
	
	void TrackingOn(GameObject obj)
	{
		targetObject = obj;
		trackingOn = true;
	}
	
	void DestorySelf()
	{
		Destroy(this.gameObject);
	}
}
