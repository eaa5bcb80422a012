/*
 * A turret that rises out of a hole, sweeps from side to side and sprays missiles. Start caches
 * children by path, stops their animations and hides the hole plane. It then schedules the rise
 * animation at 2 s, a second sound at 3.2 s and damage-taking at setupTime + 1 s. Update keeps the
 * inner part facing the player, fades the hole in during setup, then sweeps and fires. On the
 * killing hit the hole plane is detached so it outlives the turret by 8 s.
 */
using UnityEngine;

public class EnemyD : MonoBehaviour {
  Transform thisTransform;
  GameObject gameManager;
  bool rotationR = true;
  bool startDamage;

  GameObject outerObject;
  GameObject innerObject;
  GameObject rotateObject;
  GameObject objectBody;
  GameObject holePlane;
  Color holePlaneColor;

  public GameObject missileD;
  public float setupTime = 5.0f;

  GameObject target;
  Vector3 direction;
  float distance;

  public GameObject explosionSmall;
  public GameObject explosion;
  public GameObject effNight;

  public AudioClip startSound;
  public AudioClip setSound;

  public int demagePower = 100;
  public int hp = 1;

  void Start(){
    thisTransform = transform;
    gameManager = GameObject.FindGameObjectWithTag("GameController");
    target = GameObject.FindGameObjectWithTag("Player");

    outerObject = gameObject.transform.FindChild("enemyD_outer").gameObject;
    outerObject.animation.Stop();
    innerObject = gameObject.transform.FindChild("enemyD_inner").gameObject;
    innerObject.animation.Stop();
    rotateObject = gameObject.transform.FindChild("enemyD_inner/body_base").gameObject;
    objectBody = gameObject.transform.FindChild("enemyD_inner/body_base/body").gameObject;

    holePlane  = gameObject.transform.FindChild("Plane_hole").gameObject;
    holePlaneColor = holePlane.renderer.material.color;
    // The assignment inside the constructor also sets the cached holePlaneColor.a to 0, which is
    // what Update then raises.
    holePlane.renderer.material.color = new Color(holePlaneColor.r, holePlaneColor.g, holePlaneColor.b, holePlaneColor.a =
      0.0f);

    audio.clip = startSound;
    audio.Play ();

    Invoke ("AniStart", 2);
    Invoke ("SetupSoundOn", 3.2f);
    // The delay uses the starting setupTime. Update later counts the field down.
    Invoke ("DamageOn", setupTime + 1.0f);
  }

  void AniStart(){
    outerObject.animation.Play("Take 001");
    innerObject.animation.Play("Take 001");
  }

  void DamageOn(){
    startDamage = true;
  }
  void SetupSoundOn(){
    audio.clip = setSound;
    audio.Play ();
  }

  void Update() {
    direction = new Vector3(target.transform.position.x, innerObject.transform.position.y, target.transform.position.z) - new Vector3(thisTransform.position.x, innerObject.transform.position.y, thisTransform.position.z);
    innerObject.transform.rotation = Quaternion.LookRotation (direction);

    // setupTime is both the countdown and the switch between phases: once it passes 0, the turret
    // sweeps and fires.
    if((setupTime -= Time.deltaTime) > 0){ // setup
      // The cached alpha rises by 1 per second of setup, and the material stops updating once it
      // reaches 1.2.
      if (holePlaneColor.a < 1.2f) holePlane.renderer.material.color = new Color(holePlaneColor.r, holePlaneColor.g, holePlaneColor.b, holePlaneColor.a = holePlaneColor.a+Time.deltaTime);

    } else { // normal
      if (rotationR == true){
	rotateObject.transform.Rotate (Vector3.up * Time.deltaTime * 35, Space.World);
	// localRotation.y is a quaternion component, not an angle. For a pure yaw, 0.4 is about 47
	// degrees (2·asin 0.4), and the sweep reverses there.
	if(rotateObject.transform.localRotation.y > 0.4f) rotationR = !rotationR;
      } else {
	rotateObject.transform.Rotate (Vector3.up * Time.deltaTime * -35, Space.World);
	if(rotateObject.transform.localRotation.y < -0.4f) rotationR = !rotationR;
      }

      // There is a 10% chance per frame to launch a missile, offset by up to 0.4 units on each
      // axis from the body.
      if (Random.Range(0,100) < 10){
	Vector3 missilePos = new Vector3(objectBody.transform.position.x + Random.Range(-0.4f, 0.4f),
	    objectBody.transform.position.y + Random.Range(-0.4f, 0.4f), 
	    objectBody.transform.position.z + Random.Range(-0.4f, 0.4f));
	Instantiate (missileD, missilePos, objectBody.transform.rotation);  
      }

    }
  }

  void ApplyDamage(int damage){
    // Before DamageOn runs, hits change neither hp nor the colour.
    if (startDamage == true) {
      hp -= damage;
      DamageMaterial ();
      Instantiate(explosionSmall, thisTransform.position + new Vector3(0.0f, 1.2f, 0.0f), thisTransform.rotation);
      Invoke ("ReturnMaterial", 0.3f);
    }

    // Outside the startDamage check, so a turret whose hp is already 0 dies on any hit, even during
    // setup; hits after the killing one skip this.
    if(hp <= 0 && hp + damage > 0) {
      Vector3 effPosition = new Vector3(thisTransform.position.x, thisTransform.position.y + 1.8f, thisTransform.position.z);
      gameManager.SendMessage ("DisplayDestoryMark", effPosition);
      gameManager.SendMessage ("CountKillEnemy", "enemyD");
      Instantiate (explosion, thisTransform.position + new Vector3(0.0f, 1.2f, 0.0f), thisTransform.rotation); 
      holePlane.GetComponent<AlphaChange>().enabled = true;
      if (ProjectDataControl.nightMode) {
	GameObject effect = Instantiate (effNight, new Vector3 (thisTransform.position.x, 0.01f, thisTransform.position.z), thisTransform.rotation)as GameObject; 
	Destroy (effect, 0.3f);
      }
      Destroy(holePlane,8);
      // Unparenting the hole plane keeps it from being destroyed along with the turret, so its own
      // 8 s Destroy decides when it goes.
      holePlane.transform.parent = null;
      Destroy(gameObject);
    }
  }

  void DamageMaterial() {
    objectBody.renderer.material.color = new Color(1.0f, 0.0f, 0.0f);
  }

  void ReturnMaterial() {
    objectBody.renderer.material.color = new Color(1.0f, 1.0f, 1.0f);
    CancelInvoke ("ReturnMaterial");
  }

  void OnTriggerEnter(Collider  Coll) {
    if (Coll.CompareTag("Player")) {
      // Contact deals demagePower (default 100) and removes the turret without any kill report to
      // the game manager.
      Coll.gameObject.SendMessage ("PlayerApplyDamage", demagePower);
      Instantiate(explosion, thisTransform.position + new Vector3(0.0f, 2.0f, 0.0f), thisTransform.rotation);
      Destroy(gameObject);
    }
  }
}
