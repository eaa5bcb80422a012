/*
 * Keeps a refilling life count of up to five and stores it, with its last-save time, through
 * SecurityPlayerPrefs under a key hashed with MD5. On Awake the stored values are read, lives are
 * topped up by the whole intervals elapsed, and the label and gauge are refreshed; the check
 * repeats 0.3 seconds later. GameStart moves on to the intro or game scenes only while lives
 * remain, and otherwise flashes a warning.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography;
using System.Text;

public class LifeTimeSystem : MonoBehaviour {
	
	public UILabel countdownLife;
	public UISlider lifeGage;
	private DateTime currentDate;
	private DateTime oldDate;
	private TimeSpan difference;
	/// <summary>
	/// Minutes per life refill; it is compared in seconds as 60 * lifeInterval.
	/// </summary>
	private float lifeInterval = 10f;
	private int currentLife = 5;
	private bool emptyText;
	public GameObject checkAniPlaying;
	public GameObject mountWeaponManager;
	public GameObject StartAniManager;
	public float StartAniTime = 1.0f;

	public GameObject disableA;
	public GameObject disableB;

void Awake()
{
		GetLifeData();
		Invoke ("CheckTimeSpan", 0.3f);

	if (ProjectDataControl.currentStageNum == 11)
	{
		CheckCurrentTimeForUnlimited ();
	}
}

	void CheckCurrentTimeForUnlimited()
	{
		currentDate = DateTime.Now;
		int hour = currentDate.Hour;
		// Night mode covers 21:00 through 05:59, local time.
		if (hour > 20 || hour < 6)
		{
			ProjectDataControl.nightMode = true;
		}
	}

	void GetLifeData()
	{
		var md5 = new MD5CryptoServiceProvider();
		var saveKey = md5.ComputeHash(Encoding.UTF8.GetBytes("SECRET_KEY_PLACEHOLDER"));
		long oldDateBinary = Convert.ToInt64(SecurityPlayerPrefs.GetString("5", saveKey));

		// The stored value is a DateTime.ToBinary result, written by SaveLife.
		oldDate = DateTime.FromBinary(oldDateBinary);

		currentLife = Convert.ToInt32(SecurityPlayerPrefs.GetString("6", saveKey));
		CheckTimeSpan();
	}

	void CheckTimeSpan()
	{
		if (currentLife<5)
		{
			currentDate = DateTime.Now;
			difference = currentDate.Subtract(oldDate);
			double elapsedSeconds	= difference.TotalSeconds;
			// The number of whole intervals elapsed decides how many lives return; e.g. 2 lives
			// and 1300 s elapsed pass the 1200 s test, giving 4. SaveLife then restarts the clock
			// at now, so the leftover 100 s is not carried over.
			if  (elapsedSeconds > 60*lifeInterval*5)
			{
				currentLife = Mathf.Clamp(currentLife+5, 0, 5);
				SaveLife(currentLife);
			}
			else	if  (elapsedSeconds > 60*lifeInterval*4)
			{
				currentLife = Mathf.Clamp(currentLife+4, 0, 5);
				SaveLife(currentLife);
			}
			else	if  (elapsedSeconds > 60*lifeInterval*3)
			{
				currentLife = Mathf.Clamp(currentLife+3, 0, 5);
				SaveLife(currentLife);
			}
			else	if  (elapsedSeconds > 60*lifeInterval*2)
			{
				currentLife = Mathf.Clamp(currentLife+2, 0, 5);
				SaveLife(currentLife);
			}
			else	if  (elapsedSeconds > 60*lifeInterval)
			{
				currentLife = Mathf.Clamp(currentLife+1, 0, 5);
				SaveLife(currentLife);
			}
			// Skipped while EmptyTextWait is flashing the label.
			if(!emptyText)
			{
				// Countdown to the next life assumes a 10 minute interval; e.g. 3:20 elapsed shows
				// "06:39". A refill above has just saved oldDate, so the time is measured again.
				difference = DateTime.Now.Subtract(oldDate);
				countdownLife.text = string.Format("{0:D2}:{1:D2}", Mathf.Clamp (9-difference.Minutes, 0, 10), 59-difference.Seconds);
			}
		}
		else
		{
			countdownLife.text = "FULL";
			// Rewrites the save time on every check while lives are full, so the next refill is
			// timed from the last such check.
			SaveLife (5);
		}
		UpdateGage();
	}

	void SaveLife(int life)
	{
		var md5 = new MD5CryptoServiceProvider();
		var saveKey = md5.ComputeHash(Encoding.UTF8.GetBytes("SECRET_KEY_PLACEHOLDER"));
		oldDate = DateTime.Now;
		SecurityPlayerPrefs.SetString("5", oldDate.ToBinary().ToString(), saveKey);
		SecurityPlayerPrefs.SetString("6", life.ToString(), saveKey);
	}
	

	void UpdateGage()
	{
		// The gauge shows the fraction of five; e.g. 3 lives gives 0.6.
		lifeGage.GetComponent<UISlider>().value = (float)currentLife/5;
	}

	public void GameStart()
	{ 
		// From the lobby the button leads to the reinforce scene, whatever the life count.
		if (Application.loadedLevelName == "2_lobby")
		{
			Application.LoadLevel("refresh");
			Application.LoadLevel("9_reinforce");
		}
		else
		{
			if (currentLife > 0)
			{
				if (ProjectDataControl.optionIntro == 1)
				{
					goInGame();
				}
				else
				{
					// Presses are ignored while the start animation is playing; otherwise PlayAll
					// is sent and the intro loads StartAniTime seconds later.
					if (!checkAniPlaying.animation.isPlaying)
					{
					mountWeaponManager.SendMessage("BaseView");
					StartAniManager.SendMessage("PlayAll");
					StartCoroutine(WaitSecScene (StartAniTime));
					}
				}
			}
			else
			{
				if(!emptyText)
				{
					// emptyText stays true until EmptyTextWait ends, about 1.1 seconds later, so
					// repeated presses do not restart the flash.
					emptyText = !emptyText;
					StartCoroutine("EmptyTextWait"); 
				}
			}
		}
	}



	IEnumerator EmptyTextWait()
	{
		countdownLife.text = "LOW FUEL";
		yield	return	 new WaitForSeconds(0.3f);
		countdownLife.text = string.Empty;
		yield	return new WaitForSeconds(0.3f);
		countdownLife.text = "LOW FUEL";
		yield	return	 new WaitForSeconds(0.5f);
		countdownLife.text = string.Empty;
		emptyText = !emptyText;
	}

	IEnumerator WaitSecScene(float _s) {
		yield return new WaitForSeconds(_s);
		Application.LoadLevel("refresh");
		Application.LoadLevel("4_intro");
	}
	public void goInGame()
	{
		Application.LoadLevel("refresh");
		Application.LoadLevel("5_inGame");
	}

	void LifeFull()
	{
		currentLife = 5;
		// Writes only the count; the stored refill time is left unchanged.
		SetLifeData();
		UpdateGage();
	}

	void SetLifeData()
	{
		var md5 = new MD5CryptoServiceProvider();
		var saveKey = md5.ComputeHash(Encoding.UTF8.GetBytes("SECRET_KEY_PLACEHOLDER"));
		SecurityPlayerPrefs.SetString("6", currentLife.ToString(), saveKey);
	}
	
}
