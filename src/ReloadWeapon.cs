/*
 * The ground reload item for the weapon set in weaponType. It spawns a HUD marker tagged with that
 * type and reports to the object tagged GameController. If the player touches it, the weapon is
 * reloaded. If an enemy touches it, the enemy takes 100 damage. If it times out after destoryTime,
 * it is removed. In each case the marker and the item are destroyed.
 */
using UnityEngine;

public class ReloadWeapon : MonoBehaviour {

	public int weaponType;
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
		_reloadHudMark.SendMessage("LockonTarget", gameObject.transform.position); // 리로드 아이템 표시 UI 타겟으로 잡기
		// The marker receives the target position once, then this item's type.
		_reloadHudMark.SendMessage("WeaponType", weaponType);
		Invoke("DestoryTime", destoryTime);
	}
	
	void DestoryTime()
	{
		// Reports the loss with this item's type, then removes the marker and the item.
		gameManager.SendMessage("DestoryReload", weaponType);
		Destroy(_reloadHudMark);
		Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider Coll) 
	{
		if(Coll.CompareTag("Player"))
		{
			Instantiate(reloadEffect, transform.position+new Vector3(0f, 1.2f, 0f), transform.rotation);
			// The effect spawns 1.2 units above the item, and the manager reloads the weapon of
			// this type.
			gameManager.SendMessage("ReloadWeapon", weaponType);
			Destroy(_reloadHudMark);
			Destroy(gameObject);
		}
		else if(Coll.CompareTag("Enemy"))
		{
			gameManager.SendMessage("DestoryReload", weaponType);
			// An enemy touching the item destroys it and takes 100 damage.
			Coll.gameObject.SendMessage("ApplyDamage", 100);
			Instantiate(destoryEffect, transform.position+new Vector3(0f, 1.2f, 0f), transform.rotation);
			Destroy(_reloadHudMark);
			Destroy(gameObject);
		}
	}
}
