/*
 * Spawns one copy of every assigned prefab at this object's position when the scene starts, and
 * destroys each copy one second later.
 */
using UnityEngine;

public class ResourcesLoader : MonoBehaviour {
	public GameObject[] inGamePrefabs = new GameObject[10];
	Vector3 cleatePos = new Vector3 (0, 0, 3000);

	void Start () {
		cleatePos = gameObject.transform.position;
		for (int i = 0; i < inGamePrefabs.Length; i++) {
			GameObject gameInstance = Instantiate (inGamePrefabs [i], cleatePos, Quaternion.identity) as GameObject;
			Destroy (gameInstance, 1.0f);
		}
	}
}
