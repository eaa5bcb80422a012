/*
 * A bullet fired by the flying enemy. Start gives its rigidbody one forward push and a lifetime.
 * Update checks each frame whether it has reached ground level. Touching the player deals
 * damagePower and spawns an explosion.
 */
using UnityEngine;

public class EnemyCbullet : MonoBehaviour {
  Transform thisTransform;
  public GameObject explosion;
  public GameObject explosion2;
  public GameObject explosion3;
  public int damagePower = 2;
  public float speed = 15.0f;
  public float destroyTime = 5.0f;

  void Awake (){
    thisTransform = transform;
  }

  void Start() {
    rigidbody.AddForce(transform.forward * speed);
    Destroy (gameObject, destroyTime);
  }

  void Update(){
    // Below y = 0.2 the bullet counts as hitting the ground. It spawns a ground effect at y = 0.1,
    // using explosion3 in night mode and explosion2 otherwise.
    if (thisTransform.position.y < 0.2f) {
      if (ProjectDataControl.nightMode) {
	Instantiate (explosion3, new Vector3 (thisTransform.position.x, 0.1f, thisTransform.position.z), Quaternion.identity); 
      } else {
	Instantiate (explosion2, new Vector3 (thisTransform.position.x, 0.1f, thisTransform.position.z), Quaternion.identity); 
      }

      Destroy(gameObject);
    } else {
      // Queues another timed destroy every frame it stays in the air; the first one still applies.
      Destroy (gameObject, destroyTime);
    }
  }

  void OnTriggerEnter(Collider  Coll) {
    if (Coll.CompareTag("Player")) {
      Coll.gameObject.SendMessage ("PlayerApplyDamage", damagePower);
      Instantiate(explosion, thisTransform.position, thisTransform.rotation);
      Destroy(gameObject);
    }
  }
}
