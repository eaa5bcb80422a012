/*
 * Practice target that explodes and removes its parent object when damaged to zero or touched by
 * the player, then sends InvokeEnemyPractice to the object tagged GameController.
 */
using UnityEngine;

public class EnemyPractice : MonoBehaviour {
	GameObject gameManager;
	Transform thisTransform;
	public GameObject explosion;
	public int hp = 1;

	void Awake () {
		thisTransform = transform;
		InvokeRepeating("AddCollider", 0.1f, 1f);
	}
	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameController");
	}
	void ApplyDamage(int damage){
		hp -= damage;
		// This runs only on the hit that takes hp from above zero to zero or below, so later hits
		// on a dying target don't repeat it.
		if (hp <= 0 && hp + damage > 0){
			Instantiate(explosion, thisTransform.position +  new Vector3(0, 1.2f, 0), thisTransform.rotation);
			Destroy(gameObject.transform.parent.gameObject );
	        gameManager.SendMessage("InvokeEnemyPractice");
		}
	}
	void AddCollider(){
	   if (!gameObject.GetComponent<SphereCollider>()){
			gameObject.AddComponent<SphereCollider>().center = new Vector3(0,0,0);
			gameObject.GetComponent<SphereCollider>().radius = 0.5f;
			gameObject.GetComponent<SphereCollider>().isTrigger = true;
		}
	}
	void OnTriggerEnter(Collider Coll){
		if (Coll.CompareTag("Player") && hp > 0){
			// Zeroing hp first stops a later ApplyDamage from running the destroy path again.
			hp = 0;
			Instantiate(explosion, thisTransform.position +  new Vector3(0f, 1.2f, 0f), thisTransform.rotation);
	        Destroy(gameObject.transform.parent.gameObject);
		     gameManager.SendMessage("InvokeEnemyPractice");
		}
	}
}
