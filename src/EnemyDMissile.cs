/*
 * Steers an enemy missile at the object tagged Player. It flies straight for a while, then turns
 * and weaves toward a randomized point above the player. Within 2.5 units it sends
 * PlayerApplyDamage; it is also removed after destroyTime, near the ground or shortly after a
 * bullet hit. Without a player it climbs away.
 */
using UnityEngine;

public class EnemyDMissile : MonoBehaviour {

	Transform thisTransform;
	public int damagePower = 100;
	public float speed = 30f,
	destroyTime = 10f;
	float _halfSpeed;

	GameObject targetObject;
	private bool fire;

	public GameObject explosion, explosion2;

	Vector3 direction;
	float distance,
	randomDirSpeed;
	/// <summary>
	/// Straight-flight time in seconds. Start adds 0.01 s per unit of starting distance, so a
	/// missile 200 units away flies straight for 3 s.
	/// </summary>
	float timeFirstDir = 1f;
	Vector3 randomPos;
	float _random;
	void Awake(){
		thisTransform = transform;
	}
	void Start(){
		if (!gameObject.GetComponent<SphereCollider>()){
			Destroy(gameObject);
		}
		else{
			gameObject.GetComponent<SphereCollider>().enabled = true;
		}
		targetObject=GameObject.FindGameObjectWithTag("Player");
		Destroy (gameObject, destroyTime);
		if (targetObject == null) return;
		_halfSpeed = speed * 0.5f;
		randomDirSpeed = Random.Range (0.3f, 0.6f);
		_random = Random.Range (-1f, 1f);
		// The aim point sits 1.7 to 2.7 units above the player's origin, offset up to 0.5 in x and
		// z.
		randomPos = new Vector3(Random.Range (-0.5f, 0.5f), Random.Range (1.7f, 2.7f), Random.Range (-0.5f, 0.5f));
		Vector3 aimPoint = targetObject.transform.position + randomPos;
		direction = aimPoint - thisTransform.position;
		distance = direction.magnitude;
		timeFirstDir += distance * 0.01f;
	}

	void Update(){

		if (targetObject != null){
			Vector3 aimPoint = targetObject.transform.position + randomPos;
			direction = aimPoint - thisTransform.position;
			distance = direction.magnitude;
			if ((timeFirstDir -= Time.deltaTime) > 0f){
				thisTransform.Translate(Vector3.forward * Time.deltaTime * speed);
			}
			else{
				// The turn factor is about half speed times randomDirSpeed times deltaTime: with
				// speed 30, 60 fps and randomDirSpeed 0.5 it is about 0.13 per frame.
				thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, Quaternion.LookRotation(direction), Mathf.Lerp(_halfSpeed, speed, Time.deltaTime * 4f) * randomDirSpeed * Time.deltaTime);
				// Forward speed stays close to speed plus a tenth of the distance, so the missile
				// slows as it closes: 100 units out at speed 30 gives about 40 units/s.
				thisTransform.Translate(Vector3.forward * Time.deltaTime * Mathf.Lerp(speed + distance * 0.1f, _halfSpeed, Time.deltaTime));
				thisTransform.Translate(Vector3.left * Mathf.Cos(distance * 0.2f) * Time.deltaTime * _random * 3f);
			}
			if (distance < 2.5f){
				DestroyTarget ();
			}
			if (thisTransform.position.y < 0.05f){
				Destroy(gameObject);
			}
		}
		else{
			thisTransform.Translate(Vector3.forward * Time.deltaTime * speed);
			thisTransform.Translate(Vector3.up * Time.deltaTime * speed);
		}
	}

	void DestroyTarget(){
		if (targetObject.transform.tag == "Player"){
			targetObject.SendMessage("PlayerApplyDamage", damagePower);
			Instantiate(explosion2, thisTransform.position +  new Vector3(0, 1.2f, 0), thisTransform.rotation);
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter(Collider Coll){
		if (Coll.CompareTag("Bullet")){
			Instantiate(explosion, thisTransform.position, thisTransform.rotation);
			Destroy (gameObject, 0.2f);
		}
	}
}
