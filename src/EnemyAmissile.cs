/*
 * A missile fired by an enemy. Start nudges its damage at random, gives its rigidbody a single
 * forward push and sets a destroyTime lifetime. Touching the player deals that damage, spawns an
 * explosion and removes the missile.
 */
using UnityEngine;

public class EnemyAmissile : MonoBehaviour {
  Transform thisTransform;
  public GameObject explosion;
  public int damagePower = 2;
  public float speed = 15.0f;
  public float destroyTime = 5.0f;

  void Awake (){
    thisTransform = transform;
  }
  void Start() {
    // Integer Random.Range excludes the maximum, so this adds -1, 0 or 1, and the default 2
    // becomes 1 to 3.
    damagePower += Random.Range (- 1, 2);
    if(!gameObject.GetComponent<SphereCollider>()){ Destroy(gameObject);} 
    else { gameObject.GetComponent<SphereCollider>().enabled = true;}

    rigidbody.AddForce(transform.forward * speed);
    Destroy (gameObject, destroyTime);
  }

  void OnTriggerEnter(Collider  Coll) {
    if (Coll.CompareTag("Player")) {
      Coll.gameObject.SendMessage ("PlayerApplyDamage", damagePower);
      Instantiate(explosion, thisTransform.position, thisTransform.rotation);
      Destroy(gameObject);
    }
  }
}
