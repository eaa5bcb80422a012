/*
 * A walker that heads straight for the player and explodes on contact. Start finds the game
 * manager and the player by tag. It builds speed from stage number, difficulty, a random offset
 * and time since level load. It then holds the Animator off for up to a second, so the walk cycles
 * start out of step. ApplyDamage reports kills to the game manager through SendMessage before
 * destroying the object.
 */
using UnityEngine;
using System.Collections;

public class EnemyB : MonoBehaviour {
  Transform thisTransform;
  GameObject gameManager;
  Vector3 direction;
  Vector3 offsetPos = new Vector3(0.0f, 0.5f, 0.0f);
  float startAniTime;

  GameObject target;
  public GameObject explosion;
  public GameObject explosionSilence;
  public GameObject explosion2;
  public GameObject effNight;
  public int damagePower = 3;
  public int hp = 1;
  public float speed = 1.0f;

  void Awake (){
    thisTransform = transform;
  }

  void Start(){
    gameManager = GameObject.FindGameObjectWithTag ("GameController");
    target = GameObject.FindGameObjectWithTag ("Player");
    direction = thisTransform.position - target.transform.position;

    if(ProjectDataControl.currentStageNum < 11){
      // Example: at stage 10 and difficulty 2, speed is 1 + 2.5 + 2.4 = 5.9 before the random
      // offset.
      speed = speed + (ProjectDataControl.currentStageNum * 0.25f) + (ProjectDataControl.optionDifficulty * 1.2f);	//1.0 ~ 3.5 (at optionDifficulty 0)
    } else { //11 stage~
      speed = speed + 1.3f + (ProjectDataControl.optionDifficulty * 1.4f);
    }

    speed += Random.Range(-1.0f,1.0f);
    // Adds 0.01 per second since the level loaded, so an enemy spawned 100 s in gets +1.0.
    SpeedUp(Time.timeSinceLevelLoad*0.01f);

    // The integer upper bound is excluded, so this adds -2 to 1, and the default 3 becomes 1 to 4.
    damagePower += Random.Range (- 2, 2);
    transform.GetComponent<Animator>().enabled = false;
    startAniTime = Random.Range(0.0f, 1.0f);

    StartCoroutine (WaitSec (startAniTime));
  }

  IEnumerator WaitSec(float seconds){
    yield return new WaitForSeconds(seconds);
    transform.GetComponent<Animator>().enabled = true;
    // The animation runs at a tenth of the movement speed, so faster walkers also animate faster.
    transform.GetComponent<Animator>().speed = speed*0.1f;
    StopCoroutine("WaitSec");
  }

  void Update() {
    // direction points from the player to this enemy, raised by offsetPos. LookRotation therefore
    // faces away from the player, and translating along -forward moves the enemy toward it.
    direction = thisTransform.position + offsetPos - target.transform.position;
    transform.rotation = Quaternion.LookRotation (direction);
    transform.Translate (Vector3.forward * -speed * Time.deltaTime);
  }

  void ApplyDamage(int damage){
    hp -= damage;
    // A hit of 2000 or more always takes this branch and uses explosionSilence, even if hp stays
    // above zero. The test hp + damage > 0 means the enemy was alive before this hit, so a kill is
    // reported only once.
    if(damage > 1999 && hp + damage > 0) {
      Vector3 effPosition = new Vector3(thisTransform.position.x, thisTransform.position.y + 0.5f, thisTransform.position.z);
      gameManager.SendMessage ("DisplayDestoryMark", effPosition);
      gameManager.SendMessage ("CountKillEnemy", "enemyB");
      Instantiate(explosionSilence, thisTransform.position + new Vector3(0.0f, 1.2f, 0.0f), thisTransform.rotation);
      if (ProjectDataControl.nightMode) {
	GameObject effect = Instantiate (effNight, new Vector3 (thisTransform.position.x, 0.01f, thisTransform.position.z), thisTransform.rotation)as GameObject; 
	Destroy (effect, 0.3f);
      }
      Destroy(gameObject);

    } else if(hp <= 0 && hp + damage > 0) {
      Vector3 effPosition = new Vector3(thisTransform.position.x, thisTransform.position.y + 0.5f, thisTransform.position.z);
      gameManager.SendMessage ("DisplayDestoryMark", effPosition);
      gameManager.SendMessage ("CountKillEnemy", "enemyB");
      Instantiate(explosion, thisTransform.position + new Vector3(0.0f, 1.2f, 0.0f), thisTransform.rotation);
      if (ProjectDataControl.nightMode) {
	GameObject effect = Instantiate (effNight, new Vector3 (thisTransform.position.x, 0.01f, thisTransform.position.z), thisTransform.rotation)as GameObject; 
	Destroy (effect, 0.3f);
      }
      Destroy(gameObject);
    }
  }

  void SpeedUp(float v){
    speed += v;
  }

  void OnTriggerEnter(Collider  Coll) {
    if (Coll.CompareTag("Player")) {
      Coll.gameObject.SendMessage ("PlayerApplyDamage", damagePower);
      Instantiate(explosion2, thisTransform.position + new Vector3(0.0f, 1.2f, 0.0f), thisTransform.rotation);
      Destroy(gameObject);
    }
  }

}
