/*
 * Drives a step-by-step practice tutorial; in Awake, unless practice mode is on, it destroys its
 * message objects and itself. Each step starts from a timed Invoke or from a condition polled in
 * Update, and chains to the next: joystick, booster, side step, reload pickup, gun, enemy,
 * missile, bomb, then the back button. Every step that reveals a button calls TimeOff, which
 * freezes game time and shows the Sprite_Coll child until TimeOn is called. While time is frozen,
 * the scaled-time Invokes and the joystick timer wait too.
 */
using UnityEngine;

public class GuideManager : MonoBehaviour {
	
	GameObject gameManager;
	GameObject collObject;
	GameObject playerObject;
	public GameObject buttonBack;
	public GameObject textTutorial;
	/// <summary>
	/// Eight tutorial buttons, indices 0 to 7. Start hides them all, and each is shown by the step
	/// that introduces it.
	/// </summary>
	public GameObject[] buttonObj = new GameObject[8];
	/// <summary>
	/// Stays 1 while the joystick step waits for movement, and is set to 0 once it passes so
	/// BoosterOn fires only once.
	/// </summary>
	int joystickCheck =1;
	public UIJoystick joystick;
	float joystickSum;
	public GameObject joystickMsg;
	bool boosterCheck;
	public UISlider booster;
	public GameObject boosterMsgL;
	public GameObject boosterMsgR;
	public GameObject boosterMsgU;
	int getBooster;
	public GameObject sideStep;
	bool itemCheck;
	public GameObject radarItem;
	public GameObject reloadParachute;
	bool getItem;
	public GameObject gunMsg;
	public GameObject gunMsg2;
	public GameObject gunMsg3;
	public GameObject gunMsg4;
	public GameObject radarEnemy;
	public GameObject missileMsg;
	public GameObject missileMsg2;
	public GameObject bombMsg;

	void Awake()
{
		if (ProjectDataControl.practiceMode == false)
		{
			Destroy (collObject);
			Destroy(buttonBack);
			Destroy(textTutorial);
			Destroy (joystickMsg);
			Destroy (boosterMsgL);
			Destroy(boosterMsgR);
			Destroy(boosterMsgU);
			Destroy(sideStep);
			Destroy(radarItem);
			Destroy(gunMsg);
			Destroy(gunMsg2);
			Destroy(gunMsg3);
			Destroy(gunMsg4);
			Destroy (radarEnemy);
			Destroy (missileMsg);
			Destroy (missileMsg2);
			Destroy(bombMsg);
			Destroy(this.gameObject);

		}

}

	// Use this for initialization
	void Start () {
		// A guideMessage above 1 shows the back button from the start; otherwise it appears only
		// at the end, through GotoLobbyOn.
		if (ProjectDataControl.guideMessage > 1)
		{
			buttonBack.SetActive(true);
		
		}
		else
		{
			buttonBack.SetActive(false);
		}
		gameManager = GameObject.FindGameObjectWithTag("GameController");
		playerObject = GameObject.FindGameObjectWithTag("Player").gameObject;
		collObject = this.gameObject.transform.FindChild("Sprite_Coll").gameObject;
		for (int i = 0; i < buttonObj.Length; i++)
		{
			buttonObj[i].SetActive(false);
		}
		textTutorial.SetActive(true);
		collObject.SetActive(false);
		// Invoke counts scaled time, so the first step starts after 4 seconds of game time.
		Invoke ("JoystickOn", 4.0f);

	}

	void JoystickOn()
	{
		Destroy(textTutorial);
		TimeOff();
		joystickMsg.SetActive(true);
		buttonObj[0].SetActive(true);
		Destroy (joystickMsg, 1.5f);
	}

	void BoosterOn()
	{
		TimeOff();
		boosterMsgL.SetActive(true);
		boosterMsgR.SetActive(true);
		buttonObj[1].SetActive(true);
		Invoke ("BoosterMsgUpOn", 3.5f);
		// Fallback after 20 seconds: moves on if the step is still open and the gauge is still at or
		// above 0.75, the opposite case of the check in Update.
		Invoke ("BoosterCheck2", 20f);
		Destroy(boosterMsgL, 1.5f);
		Destroy(boosterMsgR, 1.5f);
	}

	void BoosterCheck2()
	{
		if (boosterCheck && booster.value >=0.75f)
		{
			SideStepOn();
			boosterCheck = false;
		}
	}
	void BoosterMsgUpOn()
	{
		boosterMsgU.SetActive(true);
	}

	void SideStepOn()
	{
		TimeOff();
		sideStep.SetActive(true);
		buttonObj[2].SetActive(true);
		buttonObj[3].SetActive(true);
		buttonObj[4].SetActive(true);
		Invoke ("BoosterMsgUpOn", 2f);
		Destroy(sideStep, 2);
		itemCheck = true;
		// Drops a reload parachute after 20 seconds only if no Reload-tagged object has been seen
		// since this step and none exists.
		Invoke("CreateReload", 20f);
	}

	void CreateReload()
	{
		if ( getBooster == 0)
		{
		GameObject[]	reloadObj = GameObject.FindGameObjectsWithTag("Reload");
			if (reloadObj.Length > 0)
			{
				Debug.Log ("ok");
			}
			else
			{
				CreateParachute (3);
			}
		}
	}

	void CreateParachute(int i)
	{
		// Spawns the parachute 25 units up, at a random offset of up to 40 units on x and z around
		// the player, then passes i to the new object's ReloadWeaponType.
		Vector3 createPosition = new Vector3(playerObject.transform.position.x+Random.Range (-40.0f, 40.0f),  25, playerObject.transform.position.z + Random.Range (-40.0f, 40.0f));
		GameObject obj = Instantiate (reloadParachute, createPosition, Quaternion.identity) as GameObject;
		obj.SendMessage("ReloadWeaponType", i);
	}



	void GunOn()
	{
		TimeOff ();
		buttonObj[5].SetActive(true);
		gunMsg.SetActive(true);
		gunMsg2.SetActive(true);
		Destroy (gunMsg, 1.5f);
		Destroy (gunMsg2, 1.5f);
		Invoke ("GunAimOn", 3f);
	}

	void GunAimOn()
	{
		gunMsg3.SetActive(true);
		gunMsg4.SetActive(true);
		Destroy (gunMsg3, 3f);
		Destroy (gunMsg4, 3f);
		Invoke ("CreateEnemy", 6f);

	}

	void CreateEnemy()
	{
		Invoke("RadarEnemyOn", 3f);
		gameManager.SendMessage ("InvokeEnemyPractice");
	}

	void RadarEnemyOn()
	{
		radarEnemy.SetActive (true);
		Invoke ("MissileOn", 23f);
		Destroy (radarEnemy, 4.6f);
	}

	void MissileOn()
	{
		TimeOff ();
		buttonObj[6].SetActive(true);
		missileMsg.SetActive(true);
		Destroy (missileMsg, 1.5f);
		Invoke ("MissileAimOn", 2.5f);

	}

	void MissileAimOn()
	{
		missileMsg2.SetActive(true);
		Destroy (missileMsg2, 2.5f);
		Invoke ("BombOn", 10f);
	}

	void BombOn()
	{
		TimeOff ();
		buttonObj[7].SetActive(true);
		bombMsg.SetActive(true);
		Destroy (bombMsg, 2f);
		Invoke ("GotoLobbyOn", 13f);

}
	void GotoLobbyOn()
	{
		buttonBack.SetActive(true);
	}
	// Update is called once per frame
	void Update () 
	{
		if(joystickCheck == 1)
		{
		if (joystick.position.x != 0 || joystick.position.y != 0)
		{
			// Movement time is summed across frames and never reset, so the 12 seconds need not be
			// continuous; e.g. 7 s of steering, a pause, then 5.1 s more triggers BoosterOn.
			joystickSum += Time.deltaTime;
			if (joystickSum > 12.0f)
			{
				BoosterOn();
				joystickCheck = 0;
				boosterCheck = true;
			}
		}
		}
		if (boosterCheck == true)
		{
			// A booster gauge below 0.75 counts as having used the booster and moves on to the
			// side step.
			if (booster.value < 0.75f)
			{
				SideStepOn();
				boosterCheck = false;
			}

		}

		if (itemCheck)
		{

			
			GameObject[]	reloadObj = GameObject.FindGameObjectsWithTag("Reload");

			if (reloadObj.Length > 0)
			{
				// Marks the pickup as found, so the pending CreateReload will not drop another
				// parachute.
				getBooster =1;
				radarItem.SetActive(true);
				itemCheck = false;
				getItem = true;

			}
		}

		if (getItem)
		{
			// The gauge must refill above 0.99 before the gun step is scheduled.
			if (booster.value > 0.99f)
			{
				Destroy (radarItem);
				Invoke ("GunOn", 3f);
				getItem = false;
			}
		}
		
			

	}

	void TimeOff()
	{
		Time.timeScale = 0;
		collObject.SetActive(true);
	}

	public void TimeOn()
	{
		Time.timeScale = 1;
		collObject.SetActive(false);
	}
}
