/*
 * Creates the save data on first launch. Awake takes an existing key "0" as a sign of earlier
 * setup and removes the intro message. Otherwise it builds a default user name, writes the
 * defaults through SetFirstData and sets the time scale to 0 until TimeScaleOne is called. Some
 * values go through SecurityPlayerPrefs with an MD5-derived key, and the rest are stored as plain
 * PlayerPrefs.
 */
using UnityEngine;
using System.Text;
using System;
using System.Security.Cryptography;

public class SetupData : MonoBehaviour {
	public GameObject introMessage;
	string dataVersion = "1";
	string userName = "MERCENARY";
	public int lifeMax = 5;
	public int money = 10000;

	public int startArmor = 100;
	public int startSpeed = 100;
	public int startBooster = 100;
	public int startGunPower = 100;
	public int startGunCapacity = 1800;
	public int startMissPower = 100;
	public int startMissCapacity = 12;

	public int swGmissileQ = 3;
	public int swLaserQ = 3;
	public int swLandmineQ = 3;
	public int swEshockQ = 3;
	void Awake () {
		if (PlayerPrefs.HasKey ("0")) {	
			Destroy (introMessage);
		} else {
			// The int overload of Random.Range excludes its upper bound, so the suffix runs from
			// "01" to "09", e.g. "MERCENARY07".
			userName = userName + "0" + (UnityEngine.Random.Range (1, 10)).ToString ();
			SetFirstData ();
			Time.timeScale = 0;
		}
	}

	#region 코드정리
	/*
	0		시스템 첫 시작 판별자 "TRUE"
	1		버전 판별 dataVersion 1.0 "1"
	2		사용자 이름 userName 
	3		유저 계급
	5		마지막으로 로그인한 시간	
	6		현재 최대 라이프 5
	8 		가이드메시지 판별자 
	9		현재 자금 money
	10		최대 스테이지 & 플레이타임 & enemyA & enemyB & enemyC & enemyD
	11-21	스테이지 기록
	53		특수무기 수량
	70		기본 성능
	71		무기 성능
	81		mountWeaponA
	82		mountWeaponB
	*/
	#endregion
	void SetFirstData()
	{
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] saveKey = md5.ComputeHash (System.Text.Encoding.UTF8.GetBytes ("SECRET_KEY_PLACEHOLDER"));

		// Awake checks for this key, so once it is written, later launches skip setup.
		PlayerPrefs.SetString("0","TRUE");
		PlayerPrefs.SetString("1",dataVersion);
		PlayerPrefs.SetString("2",userName);
		SecurityPlayerPrefs.SetString ("3", "1", saveKey);
		SecurityPlayerPrefs.SetString ("5", DateTime.Now.ToBinary ().ToString (), saveKey);
		SecurityPlayerPrefs.SetString ("6", lifeMax.ToString (), saveKey);
		// Guide step 0 makes SceneManagement send the player into practice on the first trip to
		// the lobby.
		PlayerPrefs.SetString("8","0");
		SecurityPlayerPrefs.SetString ("9", money.ToString (), saveKey);

		PlayerPrefs.SetString("97","1");
		PlayerPrefs.SetString("98","1");
		PlayerPrefs.SetString("99","0");

		SecurityPlayerPrefs.SetString ("53", swGmissileQ +"&"+ swLaserQ+"&"+ swLandmineQ+"&"+ swEshockQ, saveKey);

		SecurityPlayerPrefs.SetString ("70", startArmor +"&"+ startSpeed+"&"+ startBooster, saveKey);	// 각 시작시 기본 성능
		SecurityPlayerPrefs.SetString ("71", startGunPower +"&"+ startGunCapacity+"&"+ startMissPower+"&"+ startMissCapacity, saveKey);

		PlayerPrefs.SetString("81","1");		//mountWeaponA
		PlayerPrefs.SetString("82","1");		//mountWeaponB

		// Max stage 1 with zero play time and kills; ResultManager adds each cleared stage to
		// these totals.
		SecurityPlayerPrefs.SetString ("10", "1&0&0&0&0&0", saveKey);

		// Each stage record has eight fields, and ResultManager parses fields 0 and 6 as integers,
		// so both start as "0".
		PlayerPrefs.SetString("11","0&'&0&0&0&0&0&EASY");		//playTime rank enemyA enemyB enemyC enemyD rankValue difficulty
		PlayerPrefs.SetString("12","0&'&0&0&0&0&0&EASY");
		PlayerPrefs.SetString("13","0&'&0&0&0&0&0&EASY");
		PlayerPrefs.SetString("14","0&'&0&0&0&0&0&EASY");
		PlayerPrefs.SetString("15","0&'&0&0&0&0&0&EASY");
		PlayerPrefs.SetString("16","0&'&0&0&0&0&0&EASY");
		PlayerPrefs.SetString("17","0&'&0&0&0&0&0&EASY");
		PlayerPrefs.SetString("18","0&'&0&0&0&0&0&EASY");
		PlayerPrefs.SetString("19","0&'&0&0&0&0&0&EASY");
		PlayerPrefs.SetString("20","0&'&0&0&0&0&0&EASY");

		PlayerPrefs.SetString("21","0&'&0&0&0&0&0&EASY");

		PlayerPrefs.Save ();
	}

	public void DeletePlayerPrefs()
	{
		// Removes every key, including "0", so the next Awake of this component runs first-launch
		// setup again.
		PlayerPrefs.DeleteAll();
	}
	public void TimeScaleOne()
	{
		Time.timeScale = 1;
	}
}
