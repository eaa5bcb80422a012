/*
 * Plays out the breakup of a destroyed enemy A. Start gives the wreck a random animation speed and
 * mirrors it half the time. It then uses Invoke to pop the two guns, then the upper part, then the
 * whole object, and each step spawns explosion prefabs. Update keeps two ground shadows under the
 * upper part and under posShadow2, fading them with height. Touching the player ends the sequence
 * early with fixed damage and the final explosions.
 */
using UnityEngine;

public class EnemyAexplosion : MonoBehaviour {
  public GameObject gunL;
  public GameObject gunR;
  public GameObject upperObject;
  public Transform pointExp2;
  public Transform pointExp3;

  public GameObject explosionSmall;
  public GameObject explosionLarge;
  public GameObject effNight;
  public GameObject shadow1;
  public GameObject shadow2;
  public Transform posShadow2;

  void Start(){
    gameObject.transform.FindChild("enemyA_explosion").animation["Take 001"].speed = Random.Range (0.7f, 1.2f);
    // Integer Random.Range excludes the upper bound, so this draws 0 or 1 and mirrors the wreck on
    // x about half the time.
    if(Random.Range(0,2) < 1) gameObject.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);

    Invoke("DestoryGunL", Random.Range(0.2f, 0.6f));
    Invoke("DestoryGunR", Random.Range(0.2f, 0.6f));
    // The upper part is scheduled for 2.8 to 3.9 s, while DestoryAll can fire from 3.0 s. If
    // DestoryAll comes first, the object is destroyed and the pending DestoryUpper never runs.
    Invoke("DestoryUpper", Random.Range(2.8f, 3.9f));
    Invoke("DestoryAll", Random.Range(3.0f, 4.0f));
  }

  void Update(){
    shadow1.gameObject.transform.position = new Vector3(upperObject.transform.position.x, 0.01f, upperObject.transform.position.z);
    // Alpha falls by 0.4 per unit of height: at y = 1 the shadow is 0.6 opaque, and at y = 2.5 it
    // reaches 0.
    shadow1.gameObject.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 1.0f - upperObject.transform.position.y* 0.4f);
    shadow2.gameObject.transform.position = new Vector3(posShadow2.position.x, 0.01f, posShadow2.position.z);
    shadow2.gameObject.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 1.0f - posShadow2.position.y* 0.4f);
  }

  void DestoryGunL(){
    Instantiate(explosionSmall, gunL.transform.position, gunL.transform.rotation);
    gunL.SetActive(false);
  }

  void DestoryGunR(){
    Instantiate(explosionSmall, gunR.transform.position, gunR.transform.rotation);
    gunR.SetActive(false);
  }

  void DestoryUpper(){
    Instantiate(explosionSmall, upperObject.transform.position, upperObject.transform.rotation);
    upperObject.SetActive(false);

    if (ProjectDataControl.nightMode) {
      GameObject effect = Instantiate (effNight, new Vector3 (upperObject.transform.position.x, 0.01f, upperObject.transform.position.z), Quaternion.identity)as GameObject; 
      Destroy (effect, 0.3f);
    }
  }

  void DestoryAll(){
    Instantiate(explosionLarge, pointExp3.position, pointExp3.rotation);
    Instantiate(explosionSmall, pointExp2.position, pointExp2.rotation);
    if (ProjectDataControl.nightMode) {
      GameObject effect = Instantiate (effNight, new Vector3 (pointExp2.position.x, 0.01f, pointExp2.position.z), Quaternion.identity)as GameObject; 
      Destroy (effect, 0.3f);
    }
    Destroy(gameObject);
  }

  void OnTriggerEnter(Collider  Coll) {
    if (Coll.CompareTag("Player")) {      
      // The damage is a fixed 17 here; it is not drawn from a field as in the other enemies.
      Coll.gameObject.SendMessage ("PlayerApplyDamage", 17);

      Instantiate(explosionLarge, pointExp3.position, pointExp3.rotation);
      Instantiate(explosionSmall, pointExp2.position, pointExp2.rotation);
      Destroy(gameObject);
    }
  }
}
