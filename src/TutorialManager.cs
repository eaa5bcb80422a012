/*
 * Runs a tabbed tutorial menu: each Click method shows one set of windows, hides the rest, moves a
 * selection bar and sends the camera a mode. In the enemy tab, EnemyLeft and EnemyRight shift the
 * windowEnemy3D target in 40-unit steps. Update lerps the window to that target, then shows the
 * text for selEnemyNum and starts or freezes the model animations. The index reaches the 2D demo
 * through a delayed EnemyType message. ProjectDataControl.practiceMode decides whether Start opens
 * the vehicle tab or the control tab.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour 
{
	public GameObject cameraObject;
	public GameObject subMenuScreen;
	public GameObject vehicleGroup;
	/// <summary>
	/// vehicleGroup's world position at Start; VehicleHidePosition raises the group 10 units above
	/// it or puts it back.
	/// </summary>
	Vector3 vehicleFirstPos;
	public GameObject windowVehicle;
	public GameObject windowScreen;
	public GameObject windowDrive;
	public GameObject windowWeapon;
	public GameObject windowControl;
	public GameObject windowEnemy;
	public GameObject windowEnemy3D;
	public GameObject windowItem;
	public GameObject windowItem3D;
	public GameObject enemyAupper;
	public GameObject enemyD;
	public GameObject effectEnemyD;
	public GameObject enemySimpleAni;
	public GameObject screenShot;
	public GameObject selectionBar;
	public GameObject selectionBar2;
	public GameObject enemyButtonL;
	public GameObject enemyButtonR;
	/// <summary>
	/// Set by EnemyLeft and EnemyRight while the slide toward windowsEnemy3DPos is under way;
	/// Update clears them on arrival.
	/// </summary>
	bool enemyL;
	bool enemyR;
	/// <summary>
	/// Slide target for windowEnemy3D; its x decides whether EnemyLeft or EnemyRight may step
	/// further.
	/// </summary>
	Vector3 windowsEnemy3DPos;
	public UILabel UIenemyName;
	public UILabel UIenemyDescription;
	/// <summary>
	/// Index into enemyName and enemyDesc, and the type sent to the 2D demo. It stays equal to
	/// -x/40 of the slide target: ClickEnemy starts at x=0 with index 0, and each step moves x by
	/// 40 within 0..-160, so the index stays in 0..4.
	/// </summary>
	int selEnemyNum;
	/// <summary>
	/// Five entries, one per enemy index 0 to 4, filled in Start.
	/// </summary>
	string[] enemyName = new string[5];
	string[] enemyDesc = new string[5];

	void Start () 
	{
		vehicleFirstPos = vehicleGroup.transform.position;
		windowsEnemy3DPos = windowEnemy3D.transform.position;
		EnemyHidePosition(true);
		subMenuScreen.SetActive(false);
		// The models' animations are stopped here; StopEnemyAni later uses a paused Play to hold
		// them on their first frame.
		enemyAupper.animation.Stop();		
		enemyD.transform.FindChild("enemyD_inner").gameObject.animation.Stop();
		enemyD.transform.FindChild("enemyD_outer").gameObject.animation.Stop();

		enemyName[0] = "SPIDER BOMB";
		enemyName[1] = "CANNON DROID";
		enemyName[2] = "DRONE";
		enemyName[3] = "TURRET";
		enemyName[4] = "BOSS";

		// Descriptions are chosen once by system language; any language other than Korean gets the
		// English set.
		if(Application.systemLanguage.ToString() == "Korean")
		{
			enemyDesc[0] = "- 파괴력: 상\n- 방어력: 하\n\n[bbbbbb]자폭 드로이드.\n\n근접하기 전에 미리 파괴하세요.";
			enemyDesc[1] = "- 파괴력: 중\n- 방어력: 상\n\n[bbbbbb]원거리에서 강력한 무기로 공격.\n\n회피 버튼으로 피할 수 있습니다.";
			enemyDesc[2] = "- 파괴력: 하\n- 방어력: 중\n\n[bbbbbb]공중에서 원거리 공격.";
			enemyDesc[3] = "- 파괴력: 하\n- 방어력: 상\n\n[bbbbbb]다량의 유도탄 발사.\n\n유도탄은 머신건으로 파괴할 수 있습니다.";
			enemyDesc[4] = "- 파괴력: ?\n- 방어력: ?";
		}
		else
		{
			enemyDesc[0] = "- DAMAGE: HIGH\n- ARMOR: LOW\n\n[bbbbbb]Self-destructive Spider.\n\nDestroy it before approach.";
			enemyDesc[1] = "- DAMAGE: MID\n- ARMOR: HIGH\n\n[bbbbbb]Attack from a distance with a strong weapon.\n\nYou can Dodge to sidestep.";
			enemyDesc[2] = "- DAMAGE: LOW\n- ARMOR: MID\n\n[bbbbbb]Attack from a distance in the air.";
			enemyDesc[3] = "- DAMAGE: LOW\n- ARMOR: HIGH\n\n[bbbbbb]Fires many of guided projectiles.\n\nAble to destroy with your machine gun.";
			enemyDesc[4] = "- DAMAGE: ?\n- ARMOR: ?";
		}

		// When practiceMode is set, as GotoPractice does, Start clears it and opens the control
		// tab on its drive page; otherwise it opens the vehicle tab.
		if(ProjectDataControl.practiceMode == false)
		{
			ClickVehicle();
		}
		else
		{
			ProjectDataControl.practiceMode = false;
			subMenuScreen.SetActive(true);
			ClickDrive();
			// Same tab state as ClickControl, except that no camera mode message is sent.
			MoveSelectionBar(5);
		}

		effectEnemyD.SetActive(false);
	}

	/// <summary>
	/// Hides the group by raising it 10 units above its Start position instead of deactivating it.
	/// </summary>
	void VehicleHidePosition(bool hide)
	{
		if(hide)
		{
			vehicleGroup.transform.position = vehicleFirstPos + new Vector3(0, 10, 0);
		}
		else
		{
			vehicleGroup.transform.position = vehicleFirstPos;
		}
	}

	/// <summary>
	/// Places both the window and the slide target at fixed points with x=0, so the strip shows
	/// enemy 0; the hidden spot is 10 units up.
	/// </summary>
	void EnemyHidePosition(bool hide)
	{
		if(hide)
		{
			windowEnemy3D.transform.position = windowsEnemy3DPos = new Vector3(0, 10, 0);
		}
		else
		{
			windowEnemy3D.transform.position = windowsEnemy3DPos = new Vector3(0, -1, 0);
		}
	}

	/// <summary>
	/// Vehicle tab: the only handler that shows the vehicle group and uses camera mode 0.
	/// </summary>
	public void ClickVehicle()
	{
		// Each tab handler starts with StopEnemyAni, so selEnemyNum is 0 and the enemy models are
		// frozen on their first frame before the windows change.
		StopEnemyAni();
		VehicleHidePosition(false);

		windowVehicle.SetActive(true);
		windowControl.SetActive(false);
		subMenuScreen.SetActive(false);
		windowScreen.SetActive(false);
		windowDrive.SetActive(false);
		windowWeapon.SetActive(false);
		windowEnemy.SetActive(false);
		EnemyHidePosition(true);
		effectEnemyD.SetActive(false);
		windowItem.SetActive(false);
		windowItem3D.SetActive(false);
		screenShot.SetActive(false);

		MoveSelectionBar(1);
		ChangeCameraMode(0);
	}

	/// <summary>
	/// Enemy tab: shows enemy 0's text at once and sends its type to the 2D demo after 0.3 s.
	/// </summary>
	public void ClickEnemy()
	{
		StopEnemyAni();
		// SendEnemyType reads selEnemyNum when it fires, so a step taken within the 0.3 s sends
		// the new index instead.
		Invoke ("SendEnemyType", 0.3f);
		UIenemyName.text = enemyName[selEnemyNum];
		UIenemyDescription.text = enemyDesc[selEnemyNum];

		VehicleHidePosition(true);

		windowVehicle.SetActive(false);
		windowControl.SetActive(false);
		subMenuScreen.SetActive(false);
		subMenuScreen.SetActive(false);
		windowScreen.SetActive(false);
		windowDrive.SetActive(false);
		windowWeapon.SetActive(false);
		windowEnemy.SetActive(true);
		// Resets the strip to x=0, matching the selEnemyNum of 0 set by StopEnemyAni.
		EnemyHidePosition(false);
		effectEnemyD.SetActive(false);
		// The list starts at enemy 0, so only the right arrow is shown.
		enemyButtonL.SetActive(false);
		enemyButtonR.SetActive(true);
		windowItem.SetActive(false);
		windowItem3D.SetActive(false);
		screenShot.SetActive(false);

		MoveSelectionBar(2);
		ChangeCameraMode(1);
	}

	/// <summary>
	/// Items tab: shows both item windows and uses camera mode 1.
	/// </summary>
	public void ClickItem()
	{
		StopEnemyAni();
		VehicleHidePosition(true);
		
		windowVehicle.SetActive(false);
		windowControl.SetActive(false);
		subMenuScreen.SetActive(false);
		subMenuScreen.SetActive(false);
		windowScreen.SetActive(false);
		windowDrive.SetActive(false);
		windowWeapon.SetActive(false);
		windowEnemy.SetActive(false);
		EnemyHidePosition(true);
		effectEnemyD.SetActive(false);
		windowItem.SetActive(true);
		windowItem3D.SetActive(true);
		screenShot.SetActive(false);

		MoveSelectionBar(3);
		ChangeCameraMode(1);
	}
	
	/// <summary>
	/// Control tab: opens the sub menu and lands on its drive page. ClickDrive switches the
	/// windows, then the main bar moves to slot 5.
	/// </summary>
	public void ClickControl()
	{
		StopEnemyAni();
		subMenuScreen.SetActive(true);
		effectEnemyD.SetActive(false);
		ClickDrive();

		MoveSelectionBar(5);
		ChangeCameraMode(1);
	}

	/// <summary>
	/// Drive page of the control tab: shows windowDrive and screenShot and moves only
	/// selectionBar2, leaving subMenuScreen and the camera unchanged.
	/// </summary>
	public void ClickDrive()
	{
		StopEnemyAni();
		VehicleHidePosition(true);

		windowVehicle.SetActive(false);
		windowControl.SetActive(false);
		windowScreen.SetActive(false);
		windowDrive.SetActive(true);
		windowWeapon.SetActive(false);
		windowEnemy.SetActive(false);
		EnemyHidePosition(true);
		effectEnemyD.SetActive(false);
		windowItem.SetActive(false);
		windowItem3D.SetActive(false);
		screenShot.SetActive(true);

		MoveSelectionBar2(1);
	}

	/// <summary>
	/// Weapon page: same as ClickDrive, but for windowWeapon and the second bar slot.
	/// </summary>
	public void ClickWeapon()
	{
		StopEnemyAni();
		VehicleHidePosition(true);
		
		windowVehicle.SetActive(false);
		windowControl.SetActive(false);
		windowScreen.SetActive(false);
		windowDrive.SetActive(false);
		windowWeapon.SetActive(true);
		windowEnemy.SetActive(false);
		EnemyHidePosition(true);
		effectEnemyD.SetActive(false);
		windowItem.SetActive(false);
		windowItem3D.SetActive(false);
		screenShot.SetActive(true);

		MoveSelectionBar2(2);
	}

	/// <summary>
	/// Screen tab: shows windowScreen together with windowControl, closes the sub menu and hides
	/// screenShot.
	/// </summary>
	public void ClickGameview()
	{
		StopEnemyAni();
		VehicleHidePosition(true);
		
		windowVehicle.SetActive(false);
		windowControl.SetActive(true);
		subMenuScreen.SetActive(false);
		windowScreen.SetActive(true);
		windowDrive.SetActive(false);
		windowWeapon.SetActive(false);
		windowEnemy.SetActive(false);
		EnemyHidePosition(true);
		effectEnemyD.SetActive(false);
		windowItem.SetActive(false);
		windowItem3D.SetActive(false);
		screenShot.SetActive(false);

		MoveSelectionBar(4);
		ChangeCameraMode(1);
	}

	/// <summary>
	/// Steps back one enemy unless the strip is already at x=0 (enemy 0). The text stays blank
	/// until the slide finishes, and the new type is sent after 0.3 s.
	/// </summary>
	public void EnemyLeft()
	{
		if(windowsEnemy3DPos.x < 0)
		{
			UIenemyName.text = " ";
			UIenemyDescription.text = " ";
			selEnemyNum--;
			Invoke ("SendEnemyType", 0.3f);
			// Moving the target +40 brings the previous model into view; for example, x goes from
			// -80 (enemy 2) to -40 (enemy 1).
			windowsEnemy3DPos = windowsEnemy3DPos + new Vector3(40, 0, 0);
			enemyL = true;
		}
		effectEnemyD.SetActive(false);
		// Both arrows show here; Update hides whichever one has no further enemy, and effectEnemyD
		// stays hidden until arrival.
		enemyButtonL.SetActive(true);
		enemyButtonR.SetActive(true);
	}

	/// <summary>
	/// Mirror of EnemyLeft, stepping forward one enemy.
	/// </summary>
	public void EnemyRight()
	{
		// x=-160 is the target for enemy 4, the last one, so no step goes past it.
		if(windowsEnemy3DPos.x > -160)
		{
			UIenemyName.text = " ";
			UIenemyDescription.text = " ";
			selEnemyNum++;
			Invoke ("SendEnemyType", 0.3f);
			windowsEnemy3DPos = windowsEnemy3DPos + new Vector3(-40, 0, 0);
			enemyR = true;
		}
		effectEnemyD.SetActive(false);
		enemyButtonL.SetActive(true);
		enemyButtonR.SetActive(true);
	}

	/// <summary>
	/// Delayed Invoke target; DontRequireReceiver stops the message from logging an error if
	/// enemySimpleAni has no EnemyType handler.
	/// </summary>
	void SendEnemyType()
	{
		enemySimpleAni.SendMessage("EnemyType", selEnemyNum, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Blanks the text, resets the index and holds every enemy model on its first frame.
	/// </summary>
	public void StopEnemyAni()
	{
		UIenemyName.text = " ";
		UIenemyDescription.text = " ";
		selEnemyNum = 0;
		// Playing at normalizedTime 0 with speed 0 holds the clip on its first frame instead of
		// stopping it.
		enemyAupper.animation["Take 001"].normalizedTime = 0;
		enemyAupper.animation["Take 001"].speed = 0;
		enemyAupper.animation.Play("Take 001");
		enemyD.transform.FindChild("enemyD_inner").gameObject.animation["Take 001"].normalizedTime = 0;
		enemyD.transform.FindChild("enemyD_inner").gameObject.animation["Take 001"].speed = 0;
		enemyD.transform.FindChild("enemyD_inner").gameObject.animation.Play("Take 001");
		enemyD.transform.FindChild("enemyD_outer").gameObject.animation["Take 001"].normalizedTime = 0;
		enemyD.transform.FindChild("enemyD_outer").gameObject.animation["Take 001"].speed = 0;
		enemyD.transform.FindChild("enemyD_outer").gameObject.animation.Play("Take 001");
	}

	/// <summary>
	/// While a slide is pending, lerps the strip toward its target at a factor of deltaTime*10; at
	/// 60 fps each frame covers about a sixth of the remaining gap.
	/// </summary>
	public void Update()
	{
		if(enemyL)
		{
			// The left arrow is hidden once the index reaches 0.
			windowEnemy3D.transform.position = Vector3.Lerp(windowEnemy3D.transform.position, windowsEnemy3DPos, Time.deltaTime * 10);
			float dist = (windowEnemy3D.transform.position - windowsEnemy3DPos).magnitude;
			if(selEnemyNum <= 0)
			{
				enemyButtonL.SetActive(false);
			}
			// Within 0.02 units the strip snaps onto the target and the slide ends; only then does
			// the text for the new index appear.
			if(dist < 0.02f)
			{
				windowEnemy3D.transform.position = windowsEnemy3DPos;
				enemyL = false;
				UIenemyName.text = enemyName[selEnemyNum];
				UIenemyDescription.text = enemyDesc[selEnemyNum];

				// Only enemy 1's upper model plays, at speed 1.2; for any other index it is reset
				// and held.
				if(selEnemyNum == 1)
				{
					enemyAupper.animation["Take 001"].normalizedTime = 0;
					enemyAupper.animation["Take 001"].speed = 1.2f;
					enemyAupper.animation.Play("Take 001");
				}
				else
				{
					enemyAupper.animation["Take 001"].normalizedTime = 0;
					enemyAupper.animation["Take 001"].speed = 0;
					enemyAupper.animation.Play("Take 001");
				}

				// Index 3 shows effectEnemyD and plays both enemyD parts at normal speed; any
				// other index freezes them.
				if(selEnemyNum == 3)
				{
					effectEnemyD.SetActive(true);
					enemyD.transform.FindChild("enemyD_inner").gameObject.animation["Take 001"].normalizedTime = 0;
					enemyD.transform.FindChild("enemyD_inner").gameObject.animation["Take 001"].speed = 1;
					enemyD.transform.FindChild("enemyD_inner").gameObject.animation.Play("Take 001");
					enemyD.transform.FindChild("enemyD_outer").gameObject.animation["Take 001"].normalizedTime = 0;
					enemyD.transform.FindChild("enemyD_outer").gameObject.animation["Take 001"].speed = 1;
					enemyD.transform.FindChild("enemyD_outer").gameObject.animation.Play("Take 001");
				}
				else
				{
					enemyD.transform.FindChild("enemyD_inner").gameObject.animation["Take 001"].normalizedTime = 0;
					enemyD.transform.FindChild("enemyD_inner").gameObject.animation["Take 001"].speed = 0;
					enemyD.transform.FindChild("enemyD_inner").gameObject.animation.Play("Take 001");
					enemyD.transform.FindChild("enemyD_outer").gameObject.animation["Take 001"].normalizedTime = 0;
					enemyD.transform.FindChild("enemyD_outer").gameObject.animation["Take 001"].speed = 0;
					enemyD.transform.FindChild("enemyD_outer").gameObject.animation.Play("Take 001");
				}
			}
		}
		// Mirrors the enemyL block; the only difference is which arrow it hides.
		if(enemyR)
		{
			windowEnemy3D.transform.position = Vector3.Lerp(windowEnemy3D.transform.position, windowsEnemy3DPos, Time.deltaTime * 10);
			float dist = (windowEnemy3D.transform.position - windowsEnemy3DPos).magnitude;
			// The right arrow is hidden once the last enemy, index 4, is selected.
			if(selEnemyNum >= 4)
			{
				enemyButtonR.SetActive(false);
			}
			if(dist < 0.02f)
			{
				windowEnemy3D.transform.position = windowsEnemy3DPos;
				enemyR = false;
				UIenemyName.text = enemyName[selEnemyNum];
				UIenemyDescription.text = enemyDesc[selEnemyNum];

				if(selEnemyNum == 1)
				{
					enemyAupper.animation["Take 001"].normalizedTime = 0;
					enemyAupper.animation["Take 001"].speed = 1.2f;
					enemyAupper.animation.Play("Take 001");
				}
				else
				{
					enemyAupper.animation["Take 001"].normalizedTime = 0;
					enemyAupper.animation["Take 001"].speed = 0;
					enemyAupper.animation.Play("Take 001");
				}

				if(selEnemyNum == 3)
				{
					effectEnemyD.SetActive(true);
					enemyD.transform.FindChild("enemyD_inner").gameObject.animation["Take 001"].normalizedTime = 0;
					enemyD.transform.FindChild("enemyD_inner").gameObject.animation["Take 001"].speed = 1;
					enemyD.transform.FindChild("enemyD_inner").gameObject.animation.Play("Take 001");
					enemyD.transform.FindChild("enemyD_outer").gameObject.animation["Take 001"].normalizedTime = 0;
					enemyD.transform.FindChild("enemyD_outer").gameObject.animation["Take 001"].speed = 1;
					enemyD.transform.FindChild("enemyD_outer").gameObject.animation.Play("Take 001");
				}
				else
				{
					enemyD.transform.FindChild("enemyD_inner").gameObject.animation["Take 001"].normalizedTime = 0;
					enemyD.transform.FindChild("enemyD_inner").gameObject.animation["Take 001"].speed = 0;
					enemyD.transform.FindChild("enemyD_inner").gameObject.animation.Play("Take 001");
					enemyD.transform.FindChild("enemyD_outer").gameObject.animation["Take 001"].normalizedTime = 0;
					enemyD.transform.FindChild("enemyD_outer").gameObject.animation["Take 001"].speed = 0;
					enemyD.transform.FindChild("enemyD_outer").gameObject.animation.Play("Take 001");
				}
			}
		}
	}

	/// <summary>
	/// Forwards the mode to cameraObject by message; without DontRequireReceiver, Unity logs an
	/// error if nothing there handles ChangeCameraMode.
	/// </summary>
	void ChangeCameraMode(int i)
	{
		cameraObject.SendMessage("ChangeCameraMode", i);
	}

	/// <summary>
	/// Slots 1 to 5 sit 182 units apart on x, from -414 to 314, at y=-24; any other value leaves
	/// the bar where it is.
	/// </summary>
	void MoveSelectionBar(int i)
	{
		switch(i)
		{
		case 1:
			selectionBar.transform.localPosition = new Vector3(-414f, -24f, 0f);
			break;
		case 2:
			selectionBar.transform.localPosition = new Vector3(-232f, -24f, 0f);
			break;
		case 3:
			selectionBar.transform.localPosition = new Vector3(-50f, -24f, 0f);
			break;
		case 4:
			selectionBar.transform.localPosition = new Vector3(132f, -24f, 0f);
			break;
		case 5:
			selectionBar.transform.localPosition = new Vector3(314f, -24f, 0f);
			break;
		}
	}

	/// <summary>
	/// Sub menu bar: slot 1 is at x=-446 and slot 2 at x=-234; other values do nothing.
	/// </summary>
	void MoveSelectionBar2(int i)
	{
		switch(i)
		{
		case 1:
			selectionBar2.transform.localPosition = new Vector3(-446f, 47f, 0f);
			break;
		case 2:
			selectionBar2.transform.localPosition = new Vector3(-234f, 47f, 0f);
			break;
		}
	}

	/// <summary>
	/// Sets the static practiceMode flag that Start reads on its next load, then asks Unity to load
	/// "refresh" and then "5_inGame"; as a static value, the flag survives scene loads.
	/// </summary>
	public void GotoPractice()
	{
		ProjectDataControl.practiceMode = true;
		Application.LoadLevel("refresh");
		Application.LoadLevel("5_inGame");
	}
}
