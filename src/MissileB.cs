/*
 * Homing missile launched by a TargetEnemy message. After a 0.5 to 0.7 s delay it enables sound
 * and flight. Update then steers at a point 1 unit above the target with wobble and lift, and
 * sends ApplyDamage on contact.
 */
using UnityEngine;

public class MissileB : MonoBehaviour {
	Transform thisTransform;
	public int damagePower = 100;
	public float speed = 100f,
	destroyTime = 1f;
	GameObject targetObject;
	private bool fire;
	Vector3 direction;
	float distance, _random, _random2;
	GameObject smokeObject;

	void Awake () {
		thisTransform = transform;
		gameObject.GetComponent<AudioSource>().enabled = false;
		smokeObject = transform.FindChild("Effect_SmokeB").gameObject;
	}
	void Start(){
		_random = Random.Range (-1f, 1f);
		_random2 = Random.Range (-1f, 1f);
		// Lifetime counts from spawn, so the launch delay eats into it: with destroyTime 1, only
		// 0.3 to 0.5 s of flight remain.
		Destroy (gameObject, destroyTime);
	}
	void Update(){
		if (fire){
			if (targetObject != null){
				Vector3 aimPoint = targetObject.transform.position + new Vector3(0, 1, 0);
				direction = aimPoint - thisTransform.position;
				distance = direction.magnitude;
				// Slerp clamps its factor to 1. Once deltaTime × speed reaches 1, as with speed
				// 100 at 100 fps or slower, the missile points straight at the aim each frame.
				thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * speed);
				thisTransform.Translate(Vector3.forward * Time.deltaTime * speed);
		        thisTransform.Translate(Vector3.down * Mathf.Cos((Time.time + _random) * 5f) * Time.deltaTime * _random2 * 5f);
				thisTransform.Translate(Vector3.left * Mathf.Cos((Time.time + _random2) * 5f) * Time.deltaTime * _random * 5f);
				// Lift is about a tenth of the distance per second, for example 5 units/s at 50
				// units away, and fades near the target.
				thisTransform.Translate(Vector3.up * Mathf.Cos(distance * 0.0015f) * Time.deltaTime * distance * 0.1f);
				if (distance < 0.5f){
					DestroyTarget ();
				}
			}
			else{
				thisTransform.Translate(Vector3.forward * Time.deltaTime * speed);
				thisTransform.Translate(Vector3.up * Time.deltaTime * speed);
			}
		}
	}
	void TargetEnemy(GameObject tar){
		if (tar != null){
			targetObject = tar;
			StartCoroutine(WaitSec ());
		}
	}
	System.Collections.IEnumerator WaitSec(){
		yield return new WaitForSeconds(Random.Range (0.5f, 0.7f));
		gameObject.GetComponent<AudioSource>().enabled = true;
		fire = true;
	}
	void DestroyTarget(){
		if (targetObject.transform.tag == "Enemy"){
			targetObject.gameObject.SendMessage("ApplyDamage", damagePower);
			Destroy(smokeObject, 1f);
			smokeObject.transform.parent = null;
			Destroy (gameObject);
		}
	}
}
