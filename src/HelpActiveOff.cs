/*
 * Moves forward at speed, jittered by up to one unit at start; on ApplyDamage it spawns explosion
 * and deactivates itself.
 */
using UnityEngine;

public class HelpActiveOff : MonoBehaviour {

	public GameObject explosion;
	public float speed = 20.0f;

	void Start()
	{
		speed += Random.Range(-1.0f, 1.0f);
	}

	void Update()
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	void ApplyDamage(int damage){
		Instantiate(explosion, transform.position, transform.rotation);
		gameObject.SetActive(false);
	}
}
