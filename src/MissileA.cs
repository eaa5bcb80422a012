/*
 * Straight rocket, pushed once by a physics force, that damages enemies it hits. It gets a wider
 * blast at higher missile power and leaves its smoke trail behind.
 */
using UnityEngine;

public class MissileA : MonoBehaviour {

	private int damagePower = 100;
	public float speed = 100f,
				 destroyTime = 1f;
	public GameObject effectExplosion;
	GameObject smokeObject;

	void Awake () {
		if (ProjectDataControl.nightMode){
			smokeObject = transform.FindChild("Effect_smoke_night").gameObject;
		}
		else{
			smokeObject = transform.FindChild("Effect_smoke").gameObject;
		}
		smokeObject.SetActive(true);
	}

	void Start(){
		// Damage grows by 4 per point above 100: missilePower 100 gives 200, 150 gives 400 and 153
		// gives 412.
		damagePower = (ProjectDataControl.missilePower - 100) * 4 + 200;
		rigidbody.AddForce(transform.forward * speed);
		Destroy(gameObject, destroyTime);
	}

	void OnTriggerEnter(Collider Coll){
	    if (Coll.CompareTag("Enemy")){
			Destroy(smokeObject, 1f);
			smokeObject.transform.parent = null;
			Instantiate(effectExplosion, transform.position, transform.rotation);
			if (damagePower < 210){
				Coll.gameObject.SendMessage("ApplyDamage", damagePower);
				Destroy (gameObject);
			}
			else if (damagePower < 410){
				gameObject.GetComponent<SphereCollider>().radius = 2f;
				Coll.gameObject.SendMessage("ApplyDamage", damagePower);
				Destroy (gameObject, 0.2f);
			}
			else{
				gameObject.GetComponent<SphereCollider>().radius = 5f;
				Coll.gameObject.SendMessage("ApplyDamage", damagePower);
				Destroy (gameObject, 0.3f);
			}
		}
	}
}
