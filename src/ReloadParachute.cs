/*
 * A supply drop falls until it is near the ground, then lands and waits delayDestory seconds. It
 * then asks the object tagged GameController to create a reload item at its position, using the
 * weapon type sent through ReloadWeaponType, and destroys itself. Touched while falling or
 * waiting, it acts as a pickup or is wrecked by an enemy, much like the ground items.
 */
using UnityEngine;

public class ReloadParachute : MonoBehaviour {
	Transform thisTransform;
	
	public float fallSpeed = 1f;
	public float delayDestory = 1f;
	public GameObject reloadEffect;
	public GameObject destoryEffect;
	public GameObject landingEffect;
	
	readonly string fallClip = "Fall";
	readonly string landingClip = "Landing";
	
	GameObject gameManager;
	
	int reloadWeaponType;

	// Use this for initialization
	void Awake () {
		thisTransform = transform;
	}
	
	void Start () {
		// Gives each drop a different speed, e.g. the default 1 becomes 0.5 to 1.5.
		fallSpeed += Random.Range(-0.5f, 0.5f);
		gameManager = GameObject.FindGameObjectWithTag("GameController");
		gameObject.animation[fallClip].wrapMode = WrapMode.Loop;
		gameObject.animation[landingClip].wrapMode = WrapMode.Default;
		gameObject.animation.Play(fallClip);
	}
	
	void Update () {
		if(thisTransform.position.y>0.1f)
		{
			thisTransform.Translate(Vector3.down * Time.deltaTime * fallSpeed);
		}
		else
		{
			// Runs for a single frame: the y snap to 0 makes later frames take the countdown
			// branch.
			if(transform.position.y>0f)
			{
				gameObject.animation.Play(landingClip);
				Instantiate(landingEffect, thisTransform.position, thisTransform.rotation);
				thisTransform.position = new Vector3(thisTransform.position.x, 0f, thisTransform.position.z);
			}
			else if((delayDestory -= Time.deltaTime)<0f)
			{
				// The position is sent before the type.
				gameManager.SendMessage("CreateReloadPos", gameObject.transform.position);
				gameManager.SendMessage("CreateReload", reloadWeaponType);
				Destroy(gameObject);
			}
		}
	}
	
	void ReloadWeaponType(int i)
	{
		// Stays 0 until this message arrives.
		reloadWeaponType = i;
	}
	
	void OnTriggerEnter(Collider Coll) 
	{
		if(Coll.CompareTag("Player"))
		{
			// Type 3 also sends the booster recharge to the player, as the ground booster item
			// does.
			if(reloadWeaponType == 3)
			{
				Coll.SendMessage("RechargeBooster");
				gameManager.SendMessage("ReloadWeapon", 3);
			}
			else
			{
				gameManager.SendMessage("ReloadWeapon", reloadWeaponType);
			}
			Instantiate(reloadEffect, thisTransform.position+new Vector3(0f, 1.2f, 0f), thisTransform.rotation);
			Destroy(gameObject);
		}
		else if(Coll.CompareTag("Enemy"))
		{
			gameManager.SendMessage("DestoryReload", reloadWeaponType);
			Coll.gameObject.SendMessage("ApplyDamage", 100);
			Instantiate(destoryEffect, thisTransform.position+new Vector3(0f, 1.2f, 0f), thisTransform.rotation);
			Destroy(gameObject);
		}
	}
}
