/*
 * Spawns a night-mode ground effect 0.7 s after Start, under the Effect_Explosion child of the
 * falling wreck, and removes it after 0.3 s.
 */
using UnityEngine;

public class EnemyCfallNight : MonoBehaviour {
  public GameObject effNight;
  Vector3 effPos;

  void Start () {
    // The position is read once, here, so the effect appears where the child was at Start.
    effPos = gameObject.transform.FindChild ("Effect_Explosion").transform.position;
    Invoke ("EffectNight", 0.7f);
  }

  void EffectNight(){
    if (ProjectDataControl.nightMode) {
      GameObject effect = Instantiate (effNight, new Vector3 (effPos.x, 0.01f, effPos.z), gameObject.transform.rotation)as GameObject; 
      Destroy (effect, 0.3f);
    }
  }
}
