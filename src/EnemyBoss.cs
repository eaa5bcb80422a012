/*
 * A boss held at a fixed offset from the player. It plays landing and opening sounds on timers and
 * fires lasers at random once attackStart seconds have passed. Start caches child objects by path
 * and schedules the trigger collider. ApplyDamage scores each hit and raises the laser chance as
 * hp falls. On death it starts a timed sequence: DelayDestory makes Update lift the model, then
 * SendClearMsg asks the game manager for the clear popup.
 */
using UnityEngine;

public class EnemyBoss : MonoBehaviour {
  Transform thisTransform;
  GameObject gameManager;
  GameObject player;
  
  public int hp = 10000;
  public int getScore = 23;
  public int clearScore = 3000000;

  bool destoryOn;
  float startHP;
  public float attackStart = 40.0f;

  public GameObject bossLaser;
  public float radiusLaserPos = 65.0f;
  public float ratioLaser = 10.0f;
  float startRationLaser;

  GameObject hitObject;
  GameObject pivot;
  GameObject shadow;

  public GameObject effectExplosion;
  public AudioClip landing;
  public AudioClip openAttack;

  void Awake (){
    thisTransform = transform;
  }

  void Start(){
    gameManager = GameObject.FindGameObjectWithTag ("GameController");
    player = GameObject.FindGameObjectWithTag ("Player");
    hitObject = gameObject.transform.FindChild ("pivot/enemyBoss/bossWeak").gameObject;
    pivot = gameObject.transform.FindChild ("pivot").gameObject;
    shadow = gameObject.transform.FindChild ("shadow").gameObject; 
    // The shadow starts fully transparent. Update then sets its alpha to 0.6 minus 0.05 per unit
    // of pivot height, so it reaches 0 at a height of 12.
    shadow.renderer.material.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);

    effectExplosion.SetActive(false);

    Invoke ("AddCollider", attackStart);
    startHP = hp;
    // With the default ratioLaser of 10 this is 110. ApplyDamage uses it to map the remaining hp
    // to a laser chance.
    startRationLaser = 100.0f + ratioLaser;

    Invoke ("SoundLanding", 29);
    Invoke ("SoundOpen", 35);
  }

  void SoundLanding(){
    audio.clip = landing;
    audio.Play ();
  }

  void SoundOpen(){
    audio.clip = openAttack;
    audio.Play ();
  }

  void CreateLaser() {
    // Picks a random point on a circle of radius radiusLaserPos around the boss; 6.28 is about 2π.
    float angle = Random.Range(0.0f, 6.28f);
    float px = Mathf.Cos (angle) * radiusLaserPos;
    float pz = Mathf.Sin (angle) * radiusLaserPos;
    Vector3 newPosition =  thisTransform.transform.position + new Vector3 (px, 0.0f, pz);

    float distanceToPlayer = (player.transform.position - thisTransform.position).magnitude - 10.0f;
    float distanceNewPosition = (player.transform.position - newPosition).magnitude;

    // A laser spawns only if the chosen point is closer to the player than the boss is, less 10.
    // Otherwise this call produces no laser.
    if (distanceToPlayer > distanceNewPosition) {
      GameObject laser_clone = Instantiate (bossLaser, newPosition, thisTransform.rotation) as GameObject;
      // Parenting the laser makes it follow the boss, which LateUpdate keeps pinned to the player.
      laser_clone.transform.parent = thisTransform;
    }
  }

  void ApplyDamage(int damage){
    hp -= damage;
    // Only the hit that takes hp to 0 or below clears; later hits after death skip this block.
    if(hp <= 0 && hp + damage > 0) {
      ratioLaser = 0.0f;
      gameObject.GetComponent<SphereCollider>().center = new Vector3(0.0f, 30.0f, 0.0f);
      effectExplosion.SetActive(true);
      gameManager.SendMessage("AddScore", clearScore);
      gameManager.SendMessage("DestoryEnemyAll");
      Invoke ("DelayDestory", 6.0f);
      Invoke ("SendClearMsg", 12.0f);
    }
    gameManager.SendMessage ("AddScore", getScore + Random.Range(0,11));

    // hp / startHP is float division. Example: 5000 of 10000 left gives 110 - 50 = 60. The value
    // stays below 100 only while hp is above 10% of its start. After death hp is negative, so the
    // zero set above is kept.
    float currentRatio = (startRationLaser - hp / startHP * 100.0f);
    if(currentRatio < 100.0f) {
      ratioLaser = currentRatio + (ProjectDataControl.optionDifficulty*5.0f);
    }

    DamageMaterial ();
    Invoke ("ReturnMaterial", 0.3f);
  }

  void DelayDestory(){
    destoryOn = true;
  }

  void SendClearMsg(){
    gameManager.SendMessage ("PopupClear");
  }

  void DamageMaterial() {
    hitObject.renderer.material.color = new Color(1.0f, 0.0f, 0.0f);
  }

  void ReturnMaterial() {
    hitObject.renderer.material.color = new Color(1.0f, 1.0f, 1.0f);
    // CancelInvoke drops ReturnMaterial calls still queued by quick repeat hits, so the colour
    // resets 0.3 s after the first of them.
    CancelInvoke ("ReturnMaterial");
  }

  void Update(){
    if (Time.timeScale > 0) {
      if (pivot.transform.localPosition.y > 0) {
	shadow.renderer.material.color = new Color (0.0f, 0.0f, 0.0f, (0.6f - pivot.transform.localPosition.y * 0.05f));
      }

      // attackStart is counted down every frame and serves as the laser countdown. The Invoke in
      // Start had already read its starting value.
      if ((attackStart -= Time.deltaTime) < 0) {
	// This rolls once per frame: with ratioLaser at 60, the chance is 60/1500 = 4% per frame.
	if (Random.Range(0.0f,1500.0f) < ratioLaser) CreateLaser ();
      }
      if (destoryOn) {
	pivot.transform.Translate (Vector3.up * Time.deltaTime * 1.3f);
      }
    }
  }

  void LateUpdate(){
    // Runs after movement each frame and keeps the boss 27 units up and 180 units along z from the
    // player.
    thisTransform.position = player.transform.position + new Vector3(0, 27.0f, 180.0f);
  }

  void AddCollider(){
    // The guard stops a second SphereCollider from being added when one already exists.
    if(!gameObject.GetComponent<SphereCollider>()) { 
      gameObject.AddComponent<SphereCollider>().center = new Vector3(0.0f, -7.5f, 0.0f);
      gameObject.GetComponent<SphereCollider>().radius = 5.0f;
      gameObject.GetComponent<SphereCollider>().isTrigger = true;
    }
  }

}
