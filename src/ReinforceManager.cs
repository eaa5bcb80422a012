/*
 * Prepares the upgrade screen. Start hides the help and guide objects and shows each one-time
 * guide message when the saved guide step matches the highest stage reached. It then resets the
 * special weapon counts, reads the mounted weapon slots and fills the count labels. Finally it
 * schedules the three upgrade panels to fill in one after another. The panels read their values
 * from ProjectDataControl and do not change them.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System;

public class ReinforceManager : MonoBehaviour {
	public GameObject lifeTimeManager;
	public UILabel labelMissileB;
	public UILabel labelLaser;
	public UILabel labelLandmine;
	public UILabel labelElecShock;
	int weaponType;
	bool quitPopupToggle;
	public GameObject helpMain;
	public GameObject help3D;

	public UILabel upgradeSuit;
	public UILabel upgradeGun;
	public UILabel upgradeMissile;
	public GameObject guideMessage;
	public GameObject guideMessage2;
	public float displayTime = 1.5f;
	public float aniFinishTime = 1.5f;

	void Awake()
	{
	}
		
	void Start () {
		ProjectDataControl.practiceMode = false;
		helpMain.SetActive (false);
		help3D.SetActive (false);
		guideMessage.SetActive (false);
		guideMessage2.SetActive (false);

		// Each branch fires only when guideMessage holds the step expected for that max stage,
		// then advances it and writes it under key "8", so each guide shows once; e.g. maxStageNum
		// 4 with step 4 moves the step to 5 and shows the second guide only while gunPower is
		// below 120.
		if (ProjectDataControl.maxStageNum == 1 && ProjectDataControl.guideMessage == 1) {
			ProjectDataControl.guideMessage = 2;
			guideMessage.SetActive (true);
			// The guide removes itself 3 seconds after being shown.
			Destroy (guideMessage, 3f);
			PlayerPrefs.SetString ("8", ProjectDataControl.guideMessage.ToString ());
		} else if(ProjectDataControl.maxStageNum == 4 && ProjectDataControl.guideMessage == 4){
			ProjectDataControl.guideMessage = 5;
			if (ProjectDataControl.gunPower < 120) {
				guideMessage2.SetActive (true);
				Destroy (guideMessage2, 3f);
			}
			PlayerPrefs.SetString ("8", ProjectDataControl.guideMessage.ToString ());
		} else if(ProjectDataControl.maxStageNum == 6 && ProjectDataControl.guideMessage == 5){
			ProjectDataControl.guideMessage = 6;
			if (ProjectDataControl.missilePower < 120) {
				guideMessage2.SetActive (true);
				Destroy (guideMessage2, 3f);
			}
			PlayerPrefs.SetString ("8", ProjectDataControl.guideMessage.ToString ());
		}

		SetupDefaultData ();
		// Staggered 0.2 seconds apart so the suit, gun and missile panels appear one after
		// another.
		Invoke ("DisplayUpgradeA",0.4f);
		Invoke ("DisplayUpgradeB",0.6f);
		Invoke ("DisplayUpgradeC",0.8f);

	}
	//제품 기본 데이터들
	void SetupDefaultData()
	{
		// Special weapon counts are set to 4, 3, 4 and 3 every time this scene starts;
		// ResultManager later saves these values under key "53".
		ProjectDataControl.weaponC = 4;
		ProjectDataControl.weaponD = 3;
		ProjectDataControl.weaponE = 4;
		ProjectDataControl.weaponF = 3;

		// The mounted weapon slots come from keys "81" and "82", which SetupData seeds with "1";
		// the stored text must parse as a 16-bit integer.
		ProjectDataControl.mountWeaponA = Convert.ToInt16(PlayerPrefs.GetString ("81"));
		ProjectDataControl.mountWeaponB = Convert.ToInt16(PlayerPrefs.GetString ("82"));

		ReflashValue ();
	}
	/// <summary>
	/// Suit stats are shown as a percentage of their cap: armor is divided by 4 (cap 400), speed
	/// and booster by 2 (cap 200), so armor 100 reads "25%" and speed 100 reads "50%"; a value at
	/// or past the cap reads "MAX".
	/// </summary>
	void DisplayUpgradeA()
	{
		string playerArmor;
		if (ProjectDataControl.playerArmor < 400) {
			playerArmor = (ProjectDataControl.playerArmor / 4.0f).ToString () + "%";
		} else {
			playerArmor = "MAX";
		}
		string playerSpeed;
		if (ProjectDataControl.playerSpeed < 200) {
			playerSpeed = (ProjectDataControl.playerSpeed / 2.0f).ToString () + "%";
		} else {
			playerSpeed = "MAX";
		}
		string playerBooster;
		if (ProjectDataControl.playerBooster < 200) {
			playerBooster = (ProjectDataControl.playerBooster / 2.0f).ToString () + "%";
		} else {
			playerBooster = "MAX";
		}
			
		upgradeSuit.text = 
			playerArmor 
			+ "\n" + playerSpeed 
			+ "\n" + playerBooster;
	}
	/// <summary>
	/// Gun power is halved for display (150 reads "75%") and reads "MAX" from 200; capacity is
	/// shown as a plain count and reads "MAX" from 3000, so the starting 1800 shows "1800".
	/// </summary>
	void DisplayUpgradeB()
	{
		string gunPower;
		if (ProjectDataControl.gunPower < 200) {
			gunPower = (ProjectDataControl.gunPower / 2).ToString () + "%";
		} else {
			gunPower = "MAX";
		}
		string gunCapacity;
		if (ProjectDataControl.gunCapacity < 3000) {
			gunCapacity = ProjectDataControl.gunCapacity.ToString ();
		} else {
			gunCapacity = "MAX";
		}
		upgradeGun.text = 
			gunPower 
			+ "\n" + gunCapacity;
	}
	/// <summary>
	/// Same scheme as the gun panel: missile power is halved with a cap of 200, and capacity is a
	/// plain count with a cap of 24, so the starting 12 missiles show "12".
	/// </summary>
	void DisplayUpgradeC()
	{
		string missilePower;
		if (ProjectDataControl.missilePower < 200) {
			missilePower = (ProjectDataControl.missilePower / 2).ToString () + "%";
		} else {
			missilePower = "MAX";
		}
		string missileCapacity;
		if (ProjectDataControl.missileCapacity < 24) {
			missileCapacity = ProjectDataControl.missileCapacity.ToString ();
		} else {
			missileCapacity = "MAX";
		}
		upgradeMissile.text = 
			missilePower 
			+ "\n" + missileCapacity;
	}
	/// <summary>
	/// Copies the four special weapon counts into their labels; call it after changing any of
	/// weaponC to weaponF so the labels match.
	/// </summary>
	void ReflashValue()
	{
		labelMissileB.text = ProjectDataControl.weaponC.ToString ();
		labelLaser.text = ProjectDataControl.weaponD.ToString ();
		labelLandmine.text = ProjectDataControl.weaponE.ToString ();
		labelElecShock.text = ProjectDataControl.weaponF.ToString ();
	}

	public void SetWeaponType1()
	{
		weaponType = 1;
	}
	public void SetWeaponType2()
	{
		weaponType = 2;
	}
	public void SetWeaponType3()
	{
		weaponType = 3;
	}
	public void SetWeaponType4()
	{
		weaponType = 4;
	}

	/// <summary>
	/// The two help objects are always shown and hidden together.
	/// </summary>
	public void OpenHelp()
	{
		helpMain.SetActive (true);
		help3D.SetActive (true);
	}

	public void CloseHelp()
	{
		helpMain.SetActive (false);
		help3D.SetActive (false);
	}
}
