/*
 * Runs the lobby. Awake loads saved progress, options and upgrades into ProjectDataControl's
 * static fields. Start fills the labels, toggles and stage buttons from them, places the
 * current-stage marker and shows one-time guide popups. Each stage button calls a SelStageN
 * method, which loads that stage's best record into the labels. The quit, option and boss-clear
 * popups share one open/closed flag and use popupWaitSec to finish each animation, and option
 * changes are written straight to PlayerPrefs under the keys GetDefaultData reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;


public class LobbyManager : MonoBehaviour
{
	public UILabel userName;
	public UILabel labelDifficulty;
	
	/// <summary>
	/// Sized for 11 stages. Start and tempStageButtonOn index it directly, so maxStageNum must not
	/// exceed its length.
	/// </summary>
	public GameObject[] buttonStage = new GameObject[11];
	public GameObject stageManager;
	public GameObject currentStage;
	
	public UILabel battleTime;
	public UILabel totalDescription;
	public UILabel stageRank;
	public UILabel stageDescription;
	public UILabel textScoreSum;

	private int _playTime;
	private string _rank = ".";
	private int _killA;
	private int _killB;
	private int _killC;
	private int _killD;
	
	private string _difficulty = string.Empty;

	public GameObject popupMain;
	/// <summary>
	/// Shared by all three popups: every open requires it to be false, and every close requires it
	/// to be true.
	/// </summary>
	private bool quitPopupToggle;

	public UIToggle vibrationToggle;
	public UIToggle introToggle;

    /// <summary>
    /// Delay before popup contents appear after the open animation starts; aniFinishTime is the
    /// matching delay before a closing popup is hidden.
    /// </summary>
    public float diplayTime = 2.0f;
	
    public float aniFinishTime = 2.0f;

    /// <summary>
    /// Set by SelectStageTween and cleared in Update once the marker arrives, or by any stage
    /// selection.
    /// </summary>
    private bool selStageTween;

    public GameObject guideMessage1;

    public GameObject soundStageUp;
	
	void Awake()
	{
		// Loading in Awake puts the saved values in place before Start reads them.
		GetDefaultData();
	}

	void Start()
	{
		userName.text = ProjectDataControl.userName;
		Invoke("DisplayDifficulty", 1);
		DisplayStageInfo();
		
		soundStageUp.SetActive(false);
		
		popupMain.transform.FindChild("Contents_Quit").active = false;
		popupMain.transform.FindChild("Contents_Option").active = false;
		popupMain.transform.FindChild("Contents_ClearBoss").active = false;
		popupMain.transform.FindChild("Popup_Animation").transform.animation["Popup_close"].wrapMode = WrapMode.Once;
		popupMain.transform.FindChild("Popup_Animation").transform.animation["Popup_open"].wrapMode = WrapMode.Once;
		popupMain.transform.FindChild("Popup_Animation").animation.Play("Popup_close");
		popupMain.transform.FindChild("Popup_Animation").animation.Stop("Popup_open");
		popupMain.SetActive(false);
		
		if (ProjectDataControl.optionVibration == 1) {
			vibrationToggle.value = true;
		} else {
			vibrationToggle.value = false;
		}
		if (ProjectDataControl.optionIntro == 1) {
			introToggle.value = true;
		} else {
			introToggle.value = false;
		}

		//total score
		textScoreSum.text = "$ " + ProjectDataControl.scoreSumAll.ToString("n0");
		totalDescription.text = ProjectDataControl.killSumEnemyBAll + "\n"  +   ProjectDataControl.killSumEnemyAAll  + "\n" +
		                        ProjectDataControl.killSumEnemyCAll + "\n" + ProjectDataControl.killSumEnemyDAll;

        
		
		// Hides every button, then shows the first maxStageNum of them, so stages unlock in order.
		for (int j = 0; j < buttonStage.Length; j++) {
			buttonStage[j].SetActive(false);
		}
		
		for (int i = 0; i < ProjectDataControl.maxStageNum ; i++) {
			buttonStage[i].SetActive(true);
		}

        // After a clear below stage 11, the marker starts one button back and slides forward after
        // 1.5 s. Example: with maxStageNum 4 it starts at index 2 and tweens to index 3. The Clamp
        // keeps maxStageNum 1 at index 0.
        if (ProjectDataControl.clearStage == 1 && ProjectDataControl.maxStageNum < 11)
        {
            currentStage.transform.position = buttonStage[Mathf.Clamp(ProjectDataControl.maxStageNum - 2, 0, 11)].transform.position;
            Invoke("SelectStageTween", 1.5f);
        }
        else
        {
            currentStage.transform.position = buttonStage[ProjectDataControl.maxStageNum - 1].transform.position;
            if (ProjectDataControl.currentStageNum == 11)
            {
                Invoke("SelStage11", 1.2f);
            }
        }

        // Cleared so that returning to the lobby without a new clear skips the slide.
        ProjectDataControl.clearStage = 0;

        
        guideMessage1.SetActive(false);
        // The guide state moves from 3 to 4 here and from 6 to 7 below, and each step is saved
        // under key "8" at once, so each message appears only once. The guide object is destroyed
        // after 4 seconds.
        if (ProjectDataControl.guideMessage == 3)
        {
            ProjectDataControl.guideMessage = 4;
            guideMessage1.SetActive(true);
            PlayerPrefs.SetString("8", ProjectDataControl.guideMessage.ToString());
            Destroy(guideMessage1, 4);
        }

        if (ProjectDataControl.maxStageNum == 11 && ProjectDataControl.guideMessage == 6)
        {
            ProjectDataControl.guideMessage = 7;
            PlayerPrefs.SetString("8", ProjectDataControl.guideMessage.ToString());
            PopupBossClearOpen();
        }

	}
	
	private void GetDefaultData()
	{
		MD5 md5 = new MD5CryptoServiceProvider();
		// Derived the same way as in SetDataPrefs, so values saved there decode here.
		byte[] saveKey = md5.ComputeHash(Encoding.UTF8.GetBytes("SECRET_KEY_PLACEHOLDER"));
		
		ProjectDataControl.userName = PlayerPrefs.GetString("2");
		// Convert throws on an empty or non-numeric string, so every key read here must already
		// hold a number.
		ProjectDataControl.optionDifficulty = Convert.ToInt16(PlayerPrefs.GetString("97"));
		ProjectDataControl.optionVibration = Convert.ToInt16(PlayerPrefs.GetString("98"));
		ProjectDataControl.optionIntro = Convert.ToInt16(PlayerPrefs.GetString("99"));
		ProjectDataControl.guideMessage = Convert.ToInt16(PlayerPrefs.GetString("8"));
		
		ProjectDataControl.scoreSumAll = Convert.ToInt32(SecurityPlayerPrefs.GetString("9", saveKey));
		
		// The stage record is one '&'-joined string. Field 0 is the highest unlocked stage and
		// sets both the max and the current stage. Field 1 is the total play time, and fields 2 to
		// 5 are the kill totals for enemies A to D.
		string stage = SecurityPlayerPrefs.GetString("10", saveKey);
		string[] stageFields = stage.Split(new char[] {'&'});
		ProjectDataControl.maxStageNum = Convert.ToInt16(stageFields[0]);
		ProjectDataControl.currentStageNum = Convert.ToInt16(stageFields[0]);
		ProjectDataControl.playTimeSum = Convert.ToInt32(stageFields[1]);
		ProjectDataControl.killSumEnemyAAll = Convert.ToInt32(stageFields[2]);
		ProjectDataControl.killSumEnemyBAll = Convert.ToInt32(stageFields[3]);
		ProjectDataControl.killSumEnemyCAll = Convert.ToInt32(stageFields[4]);
		ProjectDataControl.killSumEnemyDAll = Convert.ToInt32(stageFields[5]);
		
		string player = SecurityPlayerPrefs.GetString("70", saveKey);
		string[] playerFields = player.Split(new char[] {'&'});
		ProjectDataControl.playerArmor = Convert.ToInt32(playerFields[0]);

		// Armor below 200 is doubled on load: 150 becomes 300, while 250 is kept.
		if(ProjectDataControl.playerArmor < 200)
			ProjectDataControl.playerArmor *= 2;

		ProjectDataControl.playerSpeed = Convert.ToInt32(playerFields[1]);
		ProjectDataControl.playerBooster = Convert.ToInt32(playerFields[2]);
		
		string gun = SecurityPlayerPrefs.GetString("71", saveKey);
		string[] gunFields = gun.Split(new char[] {'&'});
		ProjectDataControl.gunPower = Convert.ToInt32(gunFields[0]);
		ProjectDataControl.gunCapacity = Convert.ToInt32(gunFields[1]);
		ProjectDataControl.missilePower = Convert.ToInt32(gunFields[2]);
		ProjectDataControl.missileCapacity = Convert.ToInt32(gunFields[3]);
		
	}
	
	private void DisplayDifficulty()
	{
		// Any value other than 1 to 3 leaves the label unchanged. The text uses bracketed hex
		// color tags, and [-] ends the previous color.
		switch (ProjectDataControl.optionDifficulty) {
		case 1:
			labelDifficulty.text = "[55558f]EASY  [-][af0000]BONUS x1";
			break;
		case 2:
			labelDifficulty.text = "[55558f]NORMAL  [-][af0000]BONUS x2";
			break;
		case 3:
			labelDifficulty.text = "[55558f]HARD  [-][af0000]BONUS x3";
			break;
		}
	}

    private void SelectStageTween()
    {
        selStageTween = true;
    }

    void Update()
	{
		// Blocked while the popup object is active, including during its close animation until
		// popupWaitSec hides it.
		if (!popupMain.activeSelf && Input.GetKey(KeyCode.Escape))
		{
			PopupQuitOpen();
		}


        if (selStageTween)
        {
            // Each frame the marker moves a fixed fraction (deltaTime * 3) of the remaining gap,
            // which eases in but never lands exactly. It is therefore snapped once it is within
            // 0.01 units, and the stage-up sound object is activated.
            currentStage.transform.position = Vector3.Lerp(currentStage.transform.position, buttonStage[ProjectDataControl.maxStageNum - 1].transform.position, Time.deltaTime * 3);
            float offsets = (currentStage.transform.position - buttonStage[ProjectDataControl.maxStageNum - 1].transform.position).magnitude;
            if (offsets < 0.01f)
            {
                selStageTween = false;
                soundStageUp.SetActive(true);
                currentStage.transform.position = buttonStage[ProjectDataControl.maxStageNum - 1].transform.position;
                
            }


        }


	}
	
	private void DisplayStageInfo()
	{
		// _bTime is indexed from zero, so currentStageNum must be at least 1.
		battleTime.text = ProjectDataControl._bTime[ProjectDataControl.currentStageNum - 1];
		stageManager.SendMessage("ChallengeStageSetData", ProjectDataControl.currentStageNum);
		stageDescription.text = "                CHALLENGE!";
		stageRank.text = " ";
	}
	/// <summary>
	/// Each SelStageN is a parameterless entry point for a UI button and passes its stage number
	/// on.
	/// </summary>
	public void SelStage1 () {
		SelectionStage(1);
	}

	public void SelStage2 () {
		SelectionStage(2);
	}

	public void SelStage3 () {
		SelectionStage(3);
	}

	public void SelStage4 () {
		SelectionStage(4);
	}

	public void SelStage5 () {
		SelectionStage(5);
	}

	public void SelStage6 () {
		SelectionStage(6);
	}

	public void SelStage7 () {
		SelectionStage(7);
	}

	public void SelStage8 () {
		SelectionStage(8);
	}

	public void SelStage9 () {
		SelectionStage(9);
	}

	public void SelStage10 () {
		SelectionStage(10);
	}

	public void SelStage11 () {
		SelectionStage(11);
	}

	private void SelectionStage(int i) {

        // Stops any pending slide so it cannot drag the marker away from the chosen button.
        selStageTween = false;

		ProjectDataControl.currentStageNum = i;

		// Best records are kept in plain PlayerPrefs under key i + 10: stage 1 reads "11" and
		// stage 11 reads "21". The fields are the time in seconds, the rank, four kill counts and,
		// at index 7, the difficulty; index 6 is not read.
		string stageDate = PlayerPrefs.GetString(((i + 10).ToString()));
		string[] bestFields = stageDate.Split(new char[] {'&'});
		_playTime = Convert.ToInt32(bestFields[0]);
		_rank = bestFields[1];
		_killA = Convert.ToInt16(bestFields[2]);
		_killB = Convert.ToInt16(bestFields[3]);
		_killC = Convert.ToInt16(bestFields[4]);
		_killD = Convert.ToInt16(bestFields[5]);
		
		_difficulty = bestFields[7];

		currentStage.transform.position = buttonStage[i - 1].transform.position;
		battleTime.text = ProjectDataControl._bTime[i - 1];

		// _playTime / 60 is integer division, so 125 seconds gives Mm 2 and Ss 5, shown as
		// "02:05".
		float Mm = Mathf.Floor(_playTime/60);
		float Ss = Mathf.RoundToInt(_playTime*1 % 60);
		string CTime = String.Format("{0:00}",Mm)  + ":" + String.Format("{0:00}",Ss);
		
		stageManager.SendMessage("ChallengeStageSetData", i);
		
		// Stages below maxStageNum show the stored best record, and maxStageNum itself shows the
		// challenge text. Stage 11 shows its record in either case.
		if (ProjectDataControl.currentStageNum < ProjectDataControl.maxStageNum)
		{
			stageDescription.text = "BEST SCORE------------\n[6666aa]DIFFICULTY: " + _difficulty + "\nCLEAR TIME: [" + CTime + "]" + 
					"\n[-]- SPIDER BOMB: " + _killB + "\n- CANNON DROID: " + _killA + "\n- DRONE: " + _killC + "\n- TURRET: " + _killD;
		}
		else
		{
			stageDescription.text = "                CHALLENGE!";
			stageRank.text = " ";
		}

		if (ProjectDataControl.currentStageNum == 11) {
			stageDescription.text = "BEST SCORE------------\n[6666aa]DIFFICULTY: " + _difficulty + "\nCLEAR TIME: [" + CTime + "]" + 
					"\n[-]- SPIDER BOMB: " + _killB + "\n- CANNON DROID: " + _killA + "\n- DRONE: " + _killC + "\n- TURRET: " + _killD;
		}

		// Overwrites the blank rank set in the else branch, so the stored rank is always shown.
		stageRank.text = _rank;
	}

	

	//== popup 
	public void PopupQuitOpen()
	{	
		// quitPopupToggle is set only after the open wait ends and cleared after the close wait, so
		// taps of the other button during an animation are ignored.
		if(!quitPopupToggle)
		{
			// Activating the popup first lets the open animation play; the contents appear only
			// when popupWaitSec(1) finishes.
			popupMain.SetActive(true);
			popupMain.transform.FindChild("Popup_Animation").animation.Play("Popup_open");
			StartCoroutine(popupWaitSec(1));
		}
	}	
	public void PopupQuitClose()
	{
		if(quitPopupToggle)
		{
			popupMain.transform.FindChild("Contents_Quit").active = false;
			popupMain.transform.FindChild("Popup_Animation").animation.Play("Popup_close");
			StartCoroutine(popupWaitSec(2));
		}
	}	
	public void PopupOptionOpen()
	{
		if(!quitPopupToggle)
		{
			popupMain.SetActive(true);
			// Moves the Selection marker onto the child named after the current difficulty number,
			// for example "Contents_Option/Difficulty/2".
			popupMain.transform.FindChild("Contents_Option/Difficulty/Selection").transform.localPosition =
					popupMain.transform.FindChild("Contents_Option/Difficulty/" + ProjectDataControl.optionDifficulty.ToString()).transform.localPosition;
			popupMain.transform.FindChild("Popup_Animation").animation.Play("Popup_open");
			StartCoroutine(popupWaitSec(3));
		}
	}
	public void PopupOptionClose()
	{
		if(quitPopupToggle)
		{
			popupMain.transform.FindChild("Contents_Option").active = false;
			popupMain.transform.FindChild("Popup_Animation").animation.Play("Popup_close");
			StartCoroutine(popupWaitSec(4));
		}
	}

    //guide message 
    private void PopupBossClearOpen()
    {
        // Called from Start, not from a button, when the boss-clear guide state is first reached.
        if (!quitPopupToggle)
        {
            popupMain.SetActive(true);
            popupMain.transform.FindChild("Popup_Animation").animation.Play("Popup_open");
            StartCoroutine(popupWaitSec(5));
        }
    }
    public void PopupBossClearClose()
    {
        if (quitPopupToggle)
        {
            popupMain.transform.FindChild("Contents_ClearBoss").active = false;
            popupMain.transform.FindChild("Popup_Animation").animation.Play("Popup_close");
            StartCoroutine(popupWaitSec(6));
        }
    }
	
	//== options
	public void SetDifficulty1()
	{
		ProjectDataControl.optionDifficulty = 1;
		SetStringDifficulty(1);
	}
	public void SetDifficulty2()
	{
		ProjectDataControl.optionDifficulty = 2;
		SetStringDifficulty(2);
	}
	public void SetDifficulty3()
	{
		ProjectDataControl.optionDifficulty = 3;
		SetStringDifficulty(3);
	}
	
	/// <summary>
	/// The marker uses the static field while the save uses i; the public callers set both to the
	/// same value first.
	/// </summary>
	private void SetStringDifficulty(int i)
	{
		popupMain.transform.FindChild("Contents_Option/Difficulty/Selection").transform.localPosition =
					popupMain.transform.FindChild("Contents_Option/Difficulty/" + ProjectDataControl.optionDifficulty.ToString()).transform.localPosition;
		// The lobby label updates one second later, through the same delayed call used in Start.
		Invoke("DisplayDifficulty", 1);
		PlayerPrefs.SetString("97", i.ToString());		
	}
	
	public void VibrationToggle()
	{
		// Stored as the text "1" or "0" under key "98", which matches the Convert.ToInt16 read in
		// GetDefaultData.
		if (vibrationToggle.value) {
			ProjectDataControl.optionVibration = 1;
		} else {
			ProjectDataControl.optionVibration = 0;
		}
		PlayerPrefs.SetString("98", ProjectDataControl.optionVibration.ToString());
	}
	
	public void IntroToggle()
	{
		if (introToggle.value) {
			ProjectDataControl.optionIntro = 1;
		} else {
			ProjectDataControl.optionIntro = 0;
		}
		PlayerPrefs.SetString("99", ProjectDataControl.optionIntro.ToString());
	}

	
	private void SetDataPrefs(string _index, string _data)
	{
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] saveKey = md5.ComputeHash(Encoding.UTF8.GetBytes("SECRET_KEY_PLACEHOLDER"));
		SecurityPlayerPrefs.SetString(_index, _data, saveKey);
	}
	
	/// <summary>
	/// Odd types finish an open: after diplayTime the matching contents appear. Even types finish a
	/// close: after aniFinishTime the popup is hidden. Opens set quitPopupToggle, closes clear it.
	/// </summary>
	IEnumerator popupWaitSec(int _type) {
		// An unknown _type matches no case, so the coroutine ends at once without changing
		// anything.
		switch (_type) {
		case 1:
			yield return new WaitForSeconds(diplayTime);
			quitPopupToggle = true;
			popupMain.transform.FindChild("Contents_Quit").active = true;
			break;
			
		case 2:
			yield return new WaitForSeconds(aniFinishTime);
			quitPopupToggle = false;
			popupMain.SetActive(false);
			break;
			
		case 3:
			yield return new WaitForSeconds(diplayTime);
			quitPopupToggle = true;
			popupMain.transform.FindChild("Contents_Option").active = true;
			break;
		
		case 4:
			yield return new WaitForSeconds(aniFinishTime);
			quitPopupToggle = false;
			popupMain.SetActive(false);
			break;

        case 5:
            yield return new WaitForSeconds(diplayTime);
            quitPopupToggle = true;
            popupMain.transform.FindChild("Contents_ClearBoss").active = true;
            break;

        case 6:
            yield return new WaitForSeconds(aniFinishTime);
            quitPopupToggle = false;
            popupMain.SetActive(false);
            break;
		}
	}
	
	public void tempStageButtonOn()
	{
		// Unlocks all 11 stage buttons only for one fixed user name; for any other name it does
		// nothing.
		if (ProjectDataControl.userName == "testuser01") {
			for (int i = 0; i < 11 ; i++) {
				buttonStage[i].SetActive(true);
			}		
		}
	}

	public void InputName()
	{
		// Saved under key "2", which GetDefaultData reads back into userName on the next load.
		ProjectDataControl.userName = userName.text;
		PlayerPrefs.SetString("2",userName.text);
	}
	
}
