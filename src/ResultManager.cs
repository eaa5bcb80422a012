/*
 * Runs the result screen after a stage. Start fills the labels from ProjectDataControl and
 * computes rankValue and the recharge cost. It then schedules ClearCheck at 1.6 seconds, OnRank at
 * 3 seconds and ButtonOn at 3.8 seconds, while Update counts the shown score upward. ClearCheck
 * works out the bonus and the running money. It then calls Ranking to set _rank and SetResultData
 * to store money, stage records, totals and weapon counts, so OnRank can show that rank. Stage
 * numbers 11 and above use a separate scheme graded and scored by play time.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class ResultManager : MonoBehaviour {
	public UILabel userName;
	public GameObject clearLabel;
	public UILabel labelRank;
	public GameObject clearEffect;
	public GameObject clearEffect2;
	public GameObject clearLight;
	public GameObject failedEffect;
	public GameObject failedLight;

	/// <summary>
	/// Total recharge cost of this run; set in Start and subtracted from the money total in
	/// ClearCheck.
	/// </summary>
	int costSum;
	/// <summary>
	/// Holds a single space until Ranking replaces it, before OnRank shows it.
	/// </summary>
	string _rank = " ";
	string _difficulty = "EASY";
	float rankValue;
	int beforePlayTime;
	int beforeLankingValue;

	public GameObject buttonGoLobby;
	public UILabel labelScore;
	public UILabel labelAddScore;
	public UILabel labelSumScore;
	public UILabel labelScoreSum;
	int _score;
	int addScore;

	public UILabel resultKill;
	public UILabel rechargeCount;
	public UILabel rechargeCost;
	public UILabel rechargeCostSum;
	public UILabel labelPlayTime;
	public UILabel battleTime;
	public int costBullet = 2000;
	public int costMissile = 4000;
	public int costBooster = 1000;
	/// <summary>
	/// Per-frame increment for the score count-up.
	/// </summary>
	int scoreStep;

	public GameObject[] targetMark = new GameObject[5];

	void Start () {
		Time.timeScale = 1;
		userName.text = ProjectDataControl.userName;
		clearLabel.SetActive (false);
		clearEffect.SetActive (false);
		clearEffect2.SetActive (false);
		clearLight.SetActive (false);
		failedEffect.SetActive (false);
		failedLight.SetActive (false);
		targetMark [0].SetActive (false);
		targetMark [1].SetActive (false);
		targetMark [2].SetActive (false);
		targetMark [3].SetActive (false);
		targetMark [4].SetActive (false);
			
		// Remaining HP as a fraction of armor; e.g. 90 of 100 gives 0.9, which Ranking grades B
		// because A needs more than 0.90.
		rankValue = (float)ProjectDataControl.currentHP / (float)ProjectDataControl.playerArmor;
		clearLabel.SetActive (true);
		labelRank.fontSize = 50;
		
		// Stage numbers 11 and above show "GAME OVER" even when cleared; OnRank later replaces
		// this text with the rank.
		if (ProjectDataControl.clearStage == 1) {
				
			clearLabel.transform.FindChild ("soundClear").gameObject.SetActive (true);
			if (ProjectDataControl.currentStageNum < 11) {
				labelRank.text = "CLEAR";
			} else {
				labelRank.text = "GAME OVER";
			}
		} else {
			labelRank.text = "FAILED";
			clearLabel.transform.FindChild ("soundFailed").gameObject.SetActive (true);
		}
		buttonGoLobby.SetActive (false);
			

		labelScore.text = "0";
		labelAddScore.text = "+ $ " + "0";
		labelScoreSum.text = "$ " + ProjectDataControl.scoreSumAll;
		// StageManager fills _bTime from the stage table with stage 1 at index 0, hence the minus
		// one.
		battleTime.text = ProjectDataControl._bTime [ProjectDataControl.currentStageNum - 1];
		// RoundToInt returns an int, so the division by 60 already drops the remainder; 1288
		// seconds gives 21 minutes and 28 seconds.
		float showPlayTime_m = Mathf.Floor (Mathf.RoundToInt (ProjectDataControl.playTime) / 60);
		float showPlayTime_s = Mathf.RoundToInt (ProjectDataControl.playTime) % 60;
		//플레이타임 1288초   21:28
		labelPlayTime.text = "PLAY TIME: " + string.Format ("{0:00}", showPlayTime_m) + ":" + string.Format ("{0:00}", showPlayTime_s);

		resultKill.text =
			ProjectDataControl.killSumEnemyB.ToString () + "\n" +
			ProjectDataControl.killSumEnemyA.ToString () + "\n" +
			ProjectDataControl.killSumEnemyC.ToString () + "\n" +
			ProjectDataControl.killSumEnemyD.ToString ();
		rechargeCount.text =
			ProjectDataControl.usedWeaponBullet.ToString () + "\n" +
			ProjectDataControl.usedWeaponMissile.ToString () + "\n" +
			ProjectDataControl.usedWeaponBooster.ToString ();
		// Each count is priced per unit, e.g. 3 bullet recharges at 2000 cost 6000; "n0" adds
		// digit grouping and drops decimals.
		rechargeCost.text =
			"$ -" + (ProjectDataControl.usedWeaponBullet * costBullet).ToString ("n0") + "\n" +
			"$ -" + (ProjectDataControl.usedWeaponMissile * costMissile).ToString ("n0") + "\n" +
			"$ -" + (ProjectDataControl.usedWeaponBooster * costBooster).ToString ("n0");
		costSum = 
			ProjectDataControl.usedWeaponBullet * costBullet +
			ProjectDataControl.usedWeaponMissile * costMissile +
			ProjectDataControl.usedWeaponBooster * costBooster;
		rechargeCostSum.text =
			"$ -" + costSum.ToString ("n0");

		// optionDifficulty values outside 1 to 3 leave _difficulty at "EASY", while ClearCheck
		// still uses the raw number as the bonus multiplier.
		switch (ProjectDataControl.optionDifficulty) {
		case 1:
			_difficulty = "EASY";
			break;
		case 2:
			_difficulty = "NORMAL";
			break;
		case 3:
			_difficulty = "HARD";
			break;
		}

		// Integer division: a score of 10000 gives steps of 20, so a full count-up takes 500
		// frames, and a score under 500 gives a step of 0. Either way, ClearCheck sets the exact
		// figure at 1.6 seconds.
		scoreStep = ProjectDataControl.scoreSum / 500;
		Invoke ("ClearCheck", 1.6f);
		Invoke ("OnRank", 3f);
		Invoke ("ButtonOn", 3.8f);
	}

	/// <summary>
	/// The last step can pass scoreSum by less than one step; counting stops once _score reaches or
	/// passes it.
	/// </summary>
	void Update () {
		if (ProjectDataControl.scoreSum > _score) {
			_score = _score + scoreStep;
			labelScore.text = "$ " + _score.ToString ("n0");
		}
	}
	public void ClearCheck()
	{
		// Setting _score to the final figure also ends the Update count-up.
		_score = ProjectDataControl.scoreSum;
		labelScore.text = "$ " + ProjectDataControl.scoreSum.ToString ("n0");
		if (ProjectDataControl.clearStage == 1) {
			if (ProjectDataControl.currentStageNum < 11) {
				// Integer division by 7, times ten times rankValue, times the difficulty number;
				// e.g. score 7000, rankValue 0.9 and difficulty 2 give 1000 × 9 × 2 = 18000.
				addScore = (int)((ProjectDataControl.scoreSum / 7) * (rankValue * 10) * ProjectDataControl.optionDifficulty);
			} else {
				// Play time replaces rank here: score 7000 over 600 seconds at difficulty 1 gives
				// 1000 × 9 × 1 = 9000, raised by half to 13500 in night mode.
				addScore = (int)((ProjectDataControl.scoreSum / 7) * (ProjectDataControl.playTime * 0.015f) * ProjectDataControl.optionDifficulty);
				if (ProjectDataControl.nightMode == true) {
					addScore = addScore + (int)(addScore * 0.5f);
				}
			}
			labelAddScore.text = "+ $ " + addScore.ToString ("n0");
			labelSumScore.text = "$" + (ProjectDataControl.scoreSum + addScore).ToString ("n0");
			clearEffect2.SetActive (true);
			clearLight.SetActive (true);
			} else {
			// On failure the stage score is lost and addScore stays 0, so the money total only
			// loses the recharge cost.
			ProjectDataControl.scoreSum = 0;
			labelScore.text = "$ 0";
			failedLight.SetActive (true);
		}
		// Previous money plus stage score plus bonus minus recharge cost, e.g. 50000 + 7000 +
		// 18000 − 6000 = 69000.
		ProjectDataControl.scoreSumAll = ProjectDataControl.scoreSumAll + ProjectDataControl.scoreSum + addScore - costSum;
		labelScoreSum.text = "$ " + (ProjectDataControl.scoreSumAll).ToString ("n0");
			
		// Ranking must run first, because SetResultData writes _rank into the stage record.
		Ranking (ProjectDataControl.clearStage);
		SetResultData ();
	}
	/// <summary>
	/// Runs at 3 seconds, after ClearCheck at 1.6 seconds has set _rank; a cleared stage gets the
	/// larger font.
	/// </summary>
	void OnRank()
	{
		if (ProjectDataControl.clearStage == 1) {
			labelRank.fontSize = 80;
		}
		labelRank.text = _rank;
		if (ProjectDataControl.clearStage == 1) {
			clearEffect.SetActive (true);
		} else {
			failedEffect.SetActive (true);
		}
	}
	void ButtonOn()
	{
		buttonGoLobby.SetActive (true);
	}
	/// <summary>
	/// Sets _rank and lights one to five target marks one after another, 0.2 seconds apart.
	/// clearStage is the clear flag.
	/// </summary>
	void Ranking(int clearStage) {

		// Normal stages grade on rankValue: above 0.98 is S, above 0.90 is A, above 0.80 is B,
		// above 0.70 is C, and anything else is D.
		if (ProjectDataControl.currentStageNum < 11) {
			if (clearStage == 1) {

				if (rankValue > 0.98f) {
					_rank = "S";
					TargetMarkOn1 ();
					Invoke ("TargetMarkOn2", 0.2f);
					Invoke ("TargetMarkOn3", 0.4f);
					Invoke ("TargetMarkOn4", 0.6f);
					Invoke ("TargetMarkOn5", 0.8f);
				} else if (rankValue > 0.90f) {
					_rank = "A";
					TargetMarkOn1 ();
					Invoke ("TargetMarkOn2", 0.2f);
					Invoke ("TargetMarkOn3", 0.4f);
					Invoke ("TargetMarkOn4", 0.6f);
				} else if (rankValue > 0.80f) {
					_rank = "B";
					TargetMarkOn1 ();
					Invoke ("TargetMarkOn2", 0.2f);
					Invoke ("TargetMarkOn3", 0.4f);
				} else if (rankValue > 0.70f) {
					_rank = "C";
					TargetMarkOn1 ();
					Invoke ("TargetMarkOn2", 0.2f);
				} else {
					_rank = "D";
					// Lights the single D mark directly, with the same effect as TargetMarkOn1.
					targetMark [0].SetActive (true);
				}
			} else {
				_rank = "FAILED";
			}
		} else {
			// Stages 11 and above grade on play time in seconds whether or not clearStage is 1;
			// e.g. 700 seconds passes 600 but not 800 and gets A.
			if (ProjectDataControl.playTime > 800) {
				_rank = "S";
				TargetMarkOn1 ();
				Invoke ("TargetMarkOn2", 0.2f);
				Invoke ("TargetMarkOn3", 0.4f);
				Invoke ("TargetMarkOn4", 0.6f);
				Invoke ("TargetMarkOn5", 0.8f);
			} else if (ProjectDataControl.playTime > 600) {
				_rank = "A";
				TargetMarkOn1 ();
				Invoke ("TargetMarkOn2", 0.2f);
				Invoke ("TargetMarkOn3", 0.4f);
				Invoke ("TargetMarkOn4", 0.6f);
			} else if (ProjectDataControl.playTime > 400) {
				_rank = "B";
				TargetMarkOn1 ();
				Invoke ("TargetMarkOn2", 0.2f);
				Invoke ("TargetMarkOn3", 0.4f);
			} else if (ProjectDataControl.playTime > 180) {
				_rank = "C";
				TargetMarkOn1 ();
				Invoke ("TargetMarkOn2", 0.2f);
			} else {
				_rank = "D";
				targetMark [0].SetActive (true);
			}
		}
	}
	void TargetMarkOn1()
	{
		targetMark [0].SetActive (true);
	}
	void TargetMarkOn2()
	{
		targetMark [1].SetActive (true);
	}
	void TargetMarkOn3()
	{
		targetMark [2].SetActive (true);
	}
	void TargetMarkOn4()
	{
		targetMark [3].SetActive (true);
	}
	void TargetMarkOn5()
	{
		targetMark [4].SetActive (true);
	}
	void SetResultData()
	{
		
		// The save key is the 16-byte MD5 digest of a fixed string, derived the same way in
		// SetupData, so both write with one key.
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] saveKey = md5.ComputeHash (System.Text.Encoding.UTF8.GetBytes ("SECRET_KEY_PLACEHOLDER"));

		// Money is stored encrypted under key "9", the slot SetupData seeds with the starting
		// money.
		SecurityPlayerPrefs.SetString ("9", ProjectDataControl.scoreSumAll.ToString (), saveKey);
		// Stage records live at stage number plus 10 (stage 1 at "11") as eight '&'-separated
		// fields; field 0 is play time, field 6 is the rank percentage, and both must parse as
		// integers.
		string[] checkBasicData = (PlayerPrefs.GetString ((ProjectDataControl.currentStageNum + 10).ToString ())).Split ('&');
		beforePlayTime = Convert.ToInt32 (checkBasicData [0]);
		beforeLankingValue = Convert.ToInt32 (checkBasicData [6]);
		if (ProjectDataControl.clearStage == 1) {
			if (ProjectDataControl.currentStageNum < 11) {
				// The record is rewritten only when the new rank percentage equals or beats the
				// stored one; e.g. rankValue 0.5 stores 50 and replaces a stored 48.
				if ((int)(rankValue * 100) >= beforeLankingValue) {
					PlayerPrefs.SetString ((ProjectDataControl.currentStageNum + 10).ToString (), ((int)ProjectDataControl.playTime).ToString () + "&" + _rank + "&" + ProjectDataControl.killSumEnemyA.ToString () + "&" + ProjectDataControl.killSumEnemyB.ToString () + "&" + ProjectDataControl.killSumEnemyC.ToString () + "&" + ProjectDataControl.killSumEnemyD.ToString () + "&" + ((int)(rankValue * 100)).ToString () + "&" + _difficulty);
				}
				// The stage number advances only after the record key was read and written, so the
				// max-stage check below sees the next stage.
				ProjectDataControl.currentStageNum = ProjectDataControl.currentStageNum + 1;
			} else {
				// For stages 11 and above, a play time at least as long as the stored one replaces
				// the record, and the rank field is written as 0.
				if ((int)ProjectDataControl.playTime >= beforePlayTime) {
					PlayerPrefs.SetString ((ProjectDataControl.currentStageNum + 10).ToString (), ((int)ProjectDataControl.playTime).ToString () + "&" + _rank + "&" + ProjectDataControl.killSumEnemyA.ToString () + "&" + ProjectDataControl.killSumEnemyB.ToString () + "&" + ProjectDataControl.killSumEnemyC.ToString () + "&" + ProjectDataControl.killSumEnemyD.ToString () + "&" + 0 + "&" + _difficulty);
				}
	
			}
			// Clearing stage 3 with maxStageNum 3 moves currentStageNum to 4, which is saved as
			// the new max; replaying an earlier stage keeps the old max. Play time and kills are
			// added to the running totals in both branches.
			if (ProjectDataControl.currentStageNum > ProjectDataControl.maxStageNum) {
				SecurityPlayerPrefs.SetString ("10", ProjectDataControl.currentStageNum + "&" +
					((int)ProjectDataControl.playTime + ProjectDataControl.playTimeSum) + "&" +
					(ProjectDataControl.killSumEnemyA + ProjectDataControl.killSumEnemyAAll) + "&" +
					(ProjectDataControl.killSumEnemyB + ProjectDataControl.killSumEnemyBAll) + "&" +
					(ProjectDataControl.killSumEnemyC + ProjectDataControl.killSumEnemyCAll) + "&" +
					(ProjectDataControl.killSumEnemyD + ProjectDataControl.killSumEnemyDAll), saveKey);
			} else {
				SecurityPlayerPrefs.SetString ("10", ProjectDataControl.maxStageNum + "&" +
					((int)ProjectDataControl.playTime + ProjectDataControl.playTimeSum) + "&" +
					(ProjectDataControl.killSumEnemyA + ProjectDataControl.killSumEnemyAAll) + "&" +
					(ProjectDataControl.killSumEnemyB + ProjectDataControl.killSumEnemyBAll) + "&" +
					(ProjectDataControl.killSumEnemyC + ProjectDataControl.killSumEnemyCAll) + "&" +
					(ProjectDataControl.killSumEnemyD + ProjectDataControl.killSumEnemyDAll), saveKey);
				
			}
		}
		// Special weapon counts and the guide step are saved whether or not the stage was cleared.
		SecurityPlayerPrefs.SetString ("53", (ProjectDataControl.weaponC).ToString () + "&" + (ProjectDataControl.weaponD).ToString () + "&" + (ProjectDataControl.weaponE).ToString () + "&" + (ProjectDataControl.weaponF).ToString (), saveKey);
		PlayerPrefs.SetString ("8", ProjectDataControl.guideMessage.ToString ());
	}
}
