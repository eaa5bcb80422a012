/*
 * Spawns a HUD marker for a booster pickup with weapon type 3 and reports the result to the object
 * tagged GameController. If the player touches it, the player is recharged. If an enemy touches
 * it, the enemy takes 100 damage. If it times out after destoryTime, it is removed. In each of
 * these cases the marker and the pickup are destroyed.
 */
using UnityEngine;

public class RechargeBooster : MonoBehaviour {

	GameObject gameManager;
	public GameObject reloadEffect;
	public GameObject destoryEffect;
	public GameObject reloadHudMark; // 리로드 아이템 표시 UI
	
	GameObject _reloadHudMark;
	
	public float destoryTime = 59f;
	
	// Use this for initialization
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameController");
		_reloadHudMark = Instantiate(reloadHudMark, Vector3.zero, Quaternion.identity) as GameObject;
		// The marker gets this position once, at Start.
		_reloadHudMark.SendMessage("LockonTarget", gameObject.transform.position); // 리로드 아이템 표시 UI 타겟으로 잡기
		_reloadHudMark.SendMessage("WeaponType", 3);
		// Destroying the object also drops this pending call, so the timeout never fires after a
		// pickup.
		Invoke("DestoryTime", destoryTime);
	}
	
	void DestoryTime()
	{
		gameManager.SendMessage("DestoryReload", 3);
		Destroy(_reloadHudMark);
		Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider Coll) 
	{
		if(Coll.CompareTag("Player"))
		{
			// The effect spawns 1.2 units above the item.
			Instantiate(reloadEffect, transform.position+new Vector3(0f, 1.2f, 0f), transform.rotation);
			Coll.SendMessage("RechargeBooster");
			gameManager.SendMessage("ReloadWeapon", 3);
			Destroy(_reloadHudMark);
			Destroy(gameObject);
		}
		else if(Coll.CompareTag("Enemy"))
		{
			gameManager.SendMessage("DestoryReload", 3);
			// Touching an enemy destroys the item and deals the enemy 100 damage.
			Coll.gameObject.SendMessage("ApplyDamage", 100);
			Instantiate(destoryEffect, transform.position+new Vector3(0f, 1.2f, 0f), transform.rotation);
			Destroy(_reloadHudMark);
			Destroy(gameObject);
		}
	}
}
