/*
 * Runs a lock-on missile volley as a state machine in Update. FireMissile spends one missile,
 * shows the scan and arms a trigger volume. During SCAN, OnTriggerEnter records up to 10 enemies.
 * TARGETING then launches one missile per tick at each recorded enemy, from the last index down.
 * NOTARGET or the end of the volley leads to RESET, which clears the targets and deactivates the
 * object until the next FireMissile.
 */
using UnityEngine;

public class MissileBControl : MonoBehaviour {
	GameObject gameManager;
	float _tick;
	public float missileTick = 0.2f;
	public GameObject missilePrefab;
	public Transform createPoint, createPoint2;
	/// <summary>
	/// Each marker follows the target at its own index, so both arrays must have the same length of 10.
	/// </summary>
	public GameObject[] _markArr = new GameObject[10];
	private GameObject[] _targetArr = new GameObject[10];
	public UILabel labelMessage;
	string fireState;
	/// <summary>
	/// breakTime caps TARGETING at 3 s of firing; scanTime and offTime are level-time deadlines for
	/// the end of the scan and for the message hold.
	/// </summary>
	float breakTime = 3f,
	scanTime, offTime;
	readonly string scanClip = "scan_ani";

	bool targetON;
	int targetIndex;

	void Start () {
		_tick = missileTick;
		gameManager = GameObject.FindGameObjectWithTag("GameController");
		gameObject.transform.FindChild("Scan/Laser_scan").transform.animation[scanClip].wrapMode = WrapMode.Once;
		// The object starts inactive, so Update and the trigger stay idle until FireMissile
		// activates it.
		gameObject.SetActive(false);
	}
	void Update () {
		if (fireState != null){
			switch (fireState){
			case "SCAN":
				labelMessage.text = "SCANNING..";
				if (scanTime < Time.timeSinceLevelLoad){
					gameObject.transform.FindChild("Scan/Laser_scan").animation.Stop();
					gameObject.transform.FindChild("Scan/Laser_scan").gameObject.SetActive(false);
					offTime = Time.timeSinceLevelLoad + 1f;
					// Shows the number of locked targets, because targetIndex is only stepped back
					// below.
					labelMessage.text = "LOCK ON  " + targetIndex;
					if (!targetON){
						fireState = "NOTARGET";
					}
					else{
						// targetIndex counted one past the last target; stepping back makes it point at the
						// last one, and firing walks down to 0.
						targetIndex--;
						fireState = "TARGETING";
					}
				}
				break;
			case "TARGETING":
				if (targetIndex >= 0){
					// Three targets after the scan give indexes 2, 1 and 0, fired 0.2 s apart;
					// breakTime only cuts in if firing runs past 3 s.
					if ((breakTime -= Time.deltaTime) < 0f){
						fireState = "RESET";
					}
					if ((_tick -= Time.deltaTime) < 0f){
						// A target destroyed since the scan leaves a null slot; it is skipped but
						// still uses a tick.
						if (_targetArr[targetIndex] != null){
							_markArr[targetIndex].SetActive(true);
							_markArr[targetIndex].SendMessage("GetTargetTransform", _targetArr[targetIndex].transform);

							// Random.Range with ints excludes the upper bound, so this picks
							// either launch point with equal odds.
							if (Random.Range (0, 2) == 1){
								GameObject missile = Instantiate(missilePrefab, createPoint.position + new Vector3(Random.Range (-0.2f, 0.2f), 0, 0), createPoint.rotation) as GameObject;
								missile.SendMessage("TargetEnemy", _targetArr[targetIndex]);
							}
							else{
								GameObject missile = Instantiate(missilePrefab, createPoint2.position + new Vector3(Random.Range (-0.2f, 0.2f), 0, 0), createPoint2.rotation) as GameObject;
								missile.SendMessage("TargetEnemy", _targetArr[targetIndex]);
							}
						}
						targetIndex--;
						_tick = missileTick;
					}
				}
				else if (offTime < Time.timeSinceLevelLoad){
					labelMessage.text = " - ";
					fireState = "RESET";
				}
				break;
			case "NOTARGET":
				labelMessage.text = "OUT OF RANGE";
				if (offTime < Time.timeSinceLevelLoad){
					labelMessage.text = string.Empty;
					fireState = "RESET";
				}
				break;
			case "RESET":
				_tick = missileTick;
				labelMessage.text = " - ";
				// Clearing targets and targetIndex lets the next scan fill the array from index 0.
				for (int i = 0; i < 10; i++){
					if (_targetArr[i] != null){
						_targetArr[i] = null;
					}
				}
				targetON = false;
				targetIndex = 0;
				fireState = null;
				gameObject.SetActive(false);
				breakTime = 3f;
				break;
			default:
				fireState = "SCAN";
				break;
			}
		}
	}

	void AddCollider(){
		// Trigger volume centred 65 units ahead along local z; FireMissile adds it only once and
		// it stays across volleys.
		gameObject.AddComponent<CapsuleCollider>().center = new Vector3(0,3.0f,65f);
		gameObject.GetComponent<CapsuleCollider>().radius = 40f;
		gameObject.GetComponent<CapsuleCollider>().height = 120f;
		gameObject.GetComponent<CapsuleCollider>().isTrigger = true;
	}

	public void FireMissile(){
		if (ProjectDataControl.weaponC > 0){
			gameObject.SetActive(true);
			scanTime = Time.timeSinceLevelLoad + 0.5f;
			// A new scan fills the targets from index 0, even if the last burst has not reset yet.
			targetIndex = 0;
			fireState = "SCAN";
			gameObject.transform.FindChild("Scan/Laser_scan").gameObject.SetActive(true);
			gameObject.transform.FindChild("Scan/Laser_scan").animation.Play(scanClip);
			gameManager.SendMessage("subtractQuantity", "gMissile");
			if (!gameObject.GetComponent<CapsuleCollider>()){
				AddCollider();
			}
		}
	}
	void OnTriggerEnter(Collider Coll){
		if (targetIndex < 10 && fireState == "SCAN" && Coll.CompareTag("Enemy")){
			targetON = true;
			_targetArr[targetIndex] = Coll.gameObject;
			targetIndex++;
		}
	}
}
