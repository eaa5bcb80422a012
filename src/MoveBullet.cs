/*
 * Moves a pooled bullet forward along its local z axis and, when it lands or hits an enemy,
 * switches it off instead of destroying it. Awake sets the damage and picks a random tint from one
 * of eight texture columns, once for the object's whole life. OnEnable schedules deactivation
 * after destroyTime, and OnDisable cancels that timer. Near the ground or on an enemy hit, a
 * random roll decides whether an explosion spawns and the bullet stops.
 */
using UnityEngine;

public class MoveBullet : MonoBehaviour {
	Transform thisTransform;
	
	public float speed = 1f;
	public GameObject explosion1;
	public GameObject explosion2;
	public GameObject explosion3;
	public GameObject meshObj;
	int damagePower = 5;
	public float destroyTime = 0.4f;
	bool nightMode;
	
	void Awake()
	{
		thisTransform = transform;
		
		nightMode = ProjectDataControl.nightMode;
		// Damage is gun power above 100 scaled by 0.3, then truncated, plus 6 to 8. For example,
		// gunPower 120 gives 6 + 6..8 = 12..14, and gunPower 90 gives -3 + 6..8 = 3..5.
		damagePower = (int)((ProjectDataControl.gunPower-100f)*0.3f)+Random.Range(6,9);
		
		// Adds 1.2 to 2 to the mesh's y scale, which gives a random length.
		meshObj.transform.localScale += new Vector3(0f, Random.Range(1.2f,2f),0f);
		
		// The integer range 0..7 picks one of eight columns, each 0.125 wide, so the default case
		// is not reached.
		switch (Random.Range(0,8))
		{
		case 0:
			meshObj.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
			break;
		case 1:
			meshObj.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.125f, 0f));
			break;
		case 2:
			meshObj.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.25f, 0f));
			break;
		case 3:
			meshObj.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.375f, 0f));
			break;
		case 4:
			meshObj.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0f));
			break;
		case 5:
			meshObj.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.625f, 0f));
			break;
		case 6:
			meshObj.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.75f, 0f));
			break;
		case 7:
			meshObj.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.875f, 0f));
			break;
		default:
			meshObj.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
			break;
			
		}
	}
	
	void OnEnable()
	{
		// Invoke by name reaches this class's Destroy, which only deactivates, so a reused bullet
		// runs this again each time it is enabled.
		Invoke("Destroy", destroyTime);
	}
	
	void Destroy()
	{
		gameObject.SetActive(false);
	}
	
	void OnDisable()
	{
		// Cancels the pending deactivation so it can't switch off the bullet after it is
		// re-enabled.
		CancelInvoke();
	}
    
	// Update is called once per frame
	void Update () {
		thisTransform.Translate(0f,0f,speed*Time.deltaTime);
		
		// Below y 0.1 there is a 3-in-10 chance per frame to stop; otherwise the bullet keeps
		// moving and rolls again next frame.
		if(thisTransform.position.y<0.1f && Random.Range(0,10)<3)
		{
			// The effect spawns at a fixed height of 0.1, not at the bullet's own height.
			if(nightMode)
				Instantiate(explosion3, new Vector3(thisTransform.position.x, 0.1f, thisTransform.position.z), Quaternion.identity);
			else
				Instantiate(explosion2, new Vector3(thisTransform.position.x, 0.1f, thisTransform.position.z), Quaternion.identity);
			
			gameObject.SetActive(false);
		}
	}
	
	void OnTriggerEnter(Collider Coll) 
	{
		if(Coll.CompareTag("Enemy"))
		{
			// Damage is applied on every enemy contact; only 3 hits in 10 stop the bullet, so the
			// rest pass through and can hit more enemies.
			Coll.gameObject.SendMessage("ApplyDamage", damagePower);
			
			if(Random.Range(0,10)<3)
			{
				Instantiate(explosion1, thisTransform.position, thisTransform.rotation);
				gameObject.SetActive(false);
			}
		}
	}
}
