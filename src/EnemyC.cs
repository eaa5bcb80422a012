/*
 * A flying enemy that closes on the player until it is in range, then drifts sideways and bobs
 * while firing bullets at random. Its speed comes from stage, difficulty, randomness and time
 * since level load, as in EnemyB. ApplyDamage flashes the head red. On the killing hit it reports
 * to the game manager, spawns an explosion and drops a short-lived wreck.
 */
using UnityEngine;

public class EnemyC : MonoBehaviour {
  Transform thisTransform;
  GameObject gameManager;
  float speedLeft;
  public int hp = 10;
  public float speed = 1.0f;
  float rotationSpeed;

  public GameObject bulletObj;
  public Transform bulletPos;

  Vector3 direction;
  float posY;
  float amplitudeUp;
  GameObject target;
  public GameObject explosion;
  public GameObject fallObject;
  GameObject meshObject;

  void Awake (){
    thisTransform = transform;
    // The enemy starts at zero scale, and Start enables TweenScale.
    thisTransform.localScale = Vector3.zero;
  }

  void Start() {
    gameManager = GameObject.FindGameObjectWithTag ("GameController");
    gameObject.GetComponent<TweenScale>().enabled = true;
    target = GameObject.FindGameObjectWithTag ("Player");
    posY = thisTransform.position.y;

    if(ProjectDataControl.currentStageNum < 11){
      speed = speed + (ProjectDataControl.currentStageNum * 0.15f) + (ProjectDataControl.optionDifficulty * 0.7f);
    } else { //11 stage~
      speed = speed + 1.0f + (ProjectDataControl.optionDifficulty * 0.8f);
    }

    speed += Random.Range(-0.5f,0.5f);
    speedLeft = Random.Range(-1.0f,1.0f);
    // Adds 0.003 per second since the level loaded, so 200 s in adds 0.6.
    SpeedUp(Time.timeSinceLevelLoad*0.003f);

    rotationSpeed = Random.Range (-20.0f, 20.0f);
    amplitudeUp = Random.Range(0.01f, 0.02f);

    meshObject = gameObject.transform.FindChild("enemyC_head").gameObject;
  }

  void Update() {
    if (Time.timeScale > 0) {
      // Both points use posY, so the direction is flat and the enemy only turns about y.
      direction = new Vector3(target.transform.position.x, posY, target.transform.position.z) - new Vector3(thisTransform.position.x, posY, thisTransform.position.z);
      thisTransform.rotation = Quaternion.LookRotation (direction);
      meshObject.transform.Rotate (Vector3.forward * rotationSpeed * Time.deltaTime, Space.World);

      // A sqrMagnitude of 1200 is a distance of about 34.6 units. Farther away the enemy flies
      // forward; closer, it strafes at speedLeft, whose sign picks the side.
      if (direction.sqrMagnitude > 1200.0f) {
	thisTransform.Translate (Vector3.forward * speed * Time.deltaTime);
      } else {
	thisTransform.Translate (Vector3.left * speedLeft * Time.deltaTime);
      }

      // speed*3 shifts each enemy's phase in the cosine bob, which moves it up to amplitudeUp
      // (0.01 to 0.02) per frame.
      thisTransform.Translate (Vector3.up * (Mathf.Cos (Time.time + speed*3) * amplitudeUp));

      // There is a 6% chance per frame to fire, and only within about 94.9 units (sqrMagnitude
      // 9000).
      if(Random.Range (0, 1000) < 60 && direction.sqrMagnitude < 9000.0f) {
	Instantiate (bulletObj, bulletPos.position, bulletPos.rotation);
      }
    }
  }

  void ApplyDamage(int damage){
    hp -= damage;
    if(hp <= 0 && hp + damage > 0) {
      gameManager.SendMessage ("DisplayDestoryMark", thisTransform.position);
      gameManager.SendMessage ("CountKillEnemy", "enemyC");
      Instantiate(explosion, thisTransform.position + new Vector3(0.0f, 1.2f, 0.0f), thisTransform.rotation);
      // The wreck gets a random yaw and is removed after 1.5 s.
      GameObject fallObjectClone = Instantiate(fallObject, thisTransform.position, Quaternion.Euler(0.0f,Random.Range(0.0f,360.0f),0.0f))as GameObject;
      Destroy(fallObjectClone, 1.5f);
      Destroy(gameObject);
    }
    DamageMaterial ();
    Invoke ("ReturnMaterial", 0.3f);
  }


  void DamageMaterial() {
    meshObject.renderer.material.color = new Color(1.0f, 0.0f, 0.0f);
  }

  void ReturnMaterial() {
    meshObject.renderer.material.color = new Color(1.0f, 1.0f, 1.0f);
    CancelInvoke ("ReturnMaterial");
  }

  void SpeedUp(float v){
    speed += v;
  }
}
