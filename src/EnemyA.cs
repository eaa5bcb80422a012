/*
 * Drives a ground enemy that turns toward the player, advances until close, backs off to face
 * them, and randomly fires missiles from a left or right mount. Start scales its attack range and
 * fire rate by stage, difficulty and time since the level loaded. Update then uses these values
 * each frame for movement, animation and firing. ApplyDamage counts the kill once and spawns
 * destruction effects, while touching the player deals damage and destroys the enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyA : MonoBehaviour {
	
	private Transform thisTransform;
	
	public GameObject missileObj;
	public GameObject fireObj;
	public Transform missilePosL;
	public Transform missilePosR;
	
	public GameObject destoryObject;
	public GameObject explosion;
	public GameObject effNight;
	
	public int hp = 90;
	public float speed = 1.0f;
	private float attackRange = 80.0f;
	private float fireRatio = 100.0f;
	private float standRange = 100.0f;
	public int damagePower = 50;
	
	private Vector3 direction;
	private GameObject target;
	
	private GameObject gameManager;
	private GameObject animationObject;
	private GameObject meshObject;
	
	void Awake()
	{
		thisTransform = transform;
	}
	
	void Start () {
		
		gameManager = GameObject.FindGameObjectWithTag("GameController");
		target = GameObject.FindGameObjectWithTag("Player");
		
		direction = target.transform.position - thisTransform.position;
		thisTransform.rotation = Quaternion.LookRotation(direction);
		
		if (ProjectDataControl.currentStageNum < 11) {
			// Example for stage 3 on difficulty 2: attackRange = 80 + 3 + 14 = 97 and fireRatio =
			// 5 + 3 + 6 = 14.
			attackRange += ProjectDataControl.currentStageNum + (ProjectDataControl.optionDifficulty * 7);
			fireRatio = 5 + ProjectDataControl.currentStageNum + (ProjectDataControl.optionDifficulty * 3);
		} else {
			attackRange += Time.timeSinceLevelLoad * 0.05f + (ProjectDataControl.optionDifficulty * 5);
			fireRatio = 5.0f + Time.timeSinceLevelLoad * 0.03f + (ProjectDataControl.optionDifficulty * 2);
		}
		
		// Squared so Update can compare it with direction.sqrMagnitude; 97 becomes 9409. LevelUp
		// later adds to this squared value.
		attackRange *= attackRange;
		
		// Compared with sqrMagnitude without squaring, so the hold-back distance is about 24.5 to
		// 34.6 units.
		standRange = Random.Range(600f, 1200f);
		speed += Random.Range(-0.5f, 1f);

		if (Time.timeSinceLevelLoad > 100) {
			fireRatio = fireRatio + Time.timeSinceLevelLoad * 0.01f;
		}

		LevelUp(Time.timeSinceLevelLoad * 0.1f);
		
		StartCoroutine(WaitSecAni(Random.Range(0.0f, 2.0f)));
		
		meshObject = gameObject.transform.FindChild("enemyA/body").gameObject;
		animationObject = gameObject.transform.FindChild("enemyA").gameObject;
	}
	
	// Update is called once per frame
	void Update () {

		// The aim vector is refreshed on about 18 of every 1000 frames. Between refreshes the
		// enemy steers and measures distance against an older player position.
		if (Random.Range(0, 1000) < 18) {
			direction = target.transform.position - thisTransform.position;
		}

		transform.rotation = Quaternion.Slerp(thisTransform.rotation, Quaternion.LookRotation(direction), Time.deltaTime);
		
		// Beyond standRange the enemy advances and may fire at the base rate once inside
		// attackRange. Within standRange it reverses while turned more than 5 degrees away,
		// otherwise stands, and fires at double rate.
		if (direction.sqrMagnitude > standRange) {			
			if (direction.sqrMagnitude < attackRange && Time.timeScale > 0) {
				OpenFire(1f);
			}
			thisTransform.Translate(Vector3.forward * speed * Time.deltaTime);
			animationObject.animation["forward"].speed = speed * 0.4f;
			animationObject.animation.CrossFade("forward", 0.8f);
		} else {
			if (Vector3.Angle(transform.forward, direction) > 5) {
				animationObject.animation["forward"].speed = -(speed * 0.4f);
				animationObject.animation.CrossFade("forward", 0.8f);
				thisTransform.Translate(Vector3.back * speed * Time.deltaTime);
			} else {				
				animationObject.animation.CrossFade("stand", 0.8f);
			}
			if (Time.timeScale > 0) {
				OpenFire(2f);
			}
		}
	}
	
	private void OpenFire(float _ratio) {
		// The chance per call is fireRatio * _ratio / 2400. With fireRatio 14 that is about 0.6%
		// per frame while approaching and 1.2% while holding position. A second roll picks the
		// left or right mount about evenly.
		if (Random.Range(0.0f, 2400f) < fireRatio * _ratio) {
			if (Random.Range(-1f, 1f) < 0f) {
				Instantiate(missileObj, missilePosL.position, missilePosL.rotation);
				Instantiate(fireObj, missilePosL.position, missilePosL.rotation);
			} else {
				Instantiate(missileObj, missilePosR.position, missilePosR.rotation);
				Instantiate(fireObj, missilePosR.position, missilePosR.rotation);
			}
		}
	}
	
	void ApplyDamage(int damage) {
		hp -= damage;
		// The kill branch runs only on the hit that takes hp from above zero to zero or below.
		// Example: hp 30 hit by 50 gives -20 and kills. A further hit of 50 gives -70, and -70 +
		// 50 is not above zero, so the kill is not counted again before Destroy takes effect.
		if (hp <= 0 && hp + damage > 0) {
			Vector3 destoryPos = new Vector3(thisTransform.position.x, thisTransform.position.y + 3.0f, thisTransform.position.z);
			gameManager.SendMessage("DisplayDestoryMark", destoryPos);
			gameManager.SendMessage("CountKillEnemy", "enemyA");
		    
			Instantiate(destoryObject, thisTransform.position, thisTransform.rotation);
			Instantiate(explosion, thisTransform.position + new Vector3(0f, 2.2f, 0f), thisTransform.rotation);
			
			if (ProjectDataControl.nightMode) {
				Object effNightClone = Instantiate(effNight, new Vector3(thisTransform.position.x, 0.01f, thisTransform.position.z), thisTransform.rotation);
				Destroy(effNightClone, 0.3f);
			}
			
			Destroy(gameObject);
		}
		
		// This still runs on the killing hit; Destroy is deferred to the end of the frame, so the
		// mesh still exists here.
		DamageMaterial();
		Invoke("ReturnMaterial", 0.3f);
	}
	
	private void DamageMaterial()
	{
		meshObject.renderer.material.color = new Color(1f, 0f, 0f);
	}
	
	private void ReturnMaterial()
	{
		meshObject.renderer.material.color = new Color(1f, 1f, 1f);
		CancelInvoke("ReturnMaterial");
	}
	
	/// <summary>
	/// Adds v squared to the already squared range: at 50 seconds v is 5, so 25 is added.
	/// </summary>
	private void LevelUp(float v) {
		attackRange += v * v;
	}
	
	/// <summary>
	/// Start passes a random delay of up to 2 seconds, so spawned enemies do not walk in step.
	/// </summary>
	IEnumerator WaitSecAni (float seconds) {
		yield return new WaitForSeconds(seconds);
		animationObject.animation["forward"].speed = speed * 0.4f;
		animationObject.animation.Play("forward");
		StopCoroutine("WaitSecAni");
	}
	
	void OnTriggerEnter(Collider Coll) {
		if (Coll.CompareTag("Player")) {
			Coll.gameObject.SendMessage("PlayerApplyDamage", damagePower);
			Instantiate(explosion, thisTransform.position + new Vector3(0f, 2.2f, 0f), thisTransform.rotation);
			Instantiate(explosion, thisTransform.position + new Vector3(Random.Range(-1.5f, 1.5f), 2f, Random.Range(-1.5f, 1.5f)), thisTransform.rotation);
			Destroy(gameObject);
		}
    }
}
