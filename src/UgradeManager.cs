/*
 * Runs the upgrade shop screen. Player stats (armor, speed, booster) are staged in temp values:
 * Add and Sub buttons move money between scoreSum and costSum, and PlayerPopup then asks for
 * confirmation. Each weapon upgrade first calls ResetData to drop staged changes and then opens
 * the same popup. Confirmupgrade closes the popup, waits aniFinishTime and applies the change
 * named by upgradeType. It then writes everything back to ProjectDataControl and
 * SecurityPlayerPrefs. quitPopupToggle and popupWaitSec keep popup open and close requests from
 * overlapping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public class UgradeManager : MonoBehaviour {

	public UILabel scoreTotal;
	public UILabel labelCost;
	/// <summary>
	/// While changes are staged, scoreSum plus costSum equals ProjectDataControl.scoreSumAll,
	/// because each Add and Sub moves the same amount between the two.
	/// </summary>
	private int scoreSum;
	private int costSum;

	/// <summary>
	/// Set to "player" or a weapon key before the popup opens; ConfirmWait reads it and then
	/// empties it.
	/// </summary>
	private string upgradeType = string.Empty;
	
	//player upgrades
	private int playerArmor;
	public UISlider gageArmor;
	public GameObject gagePointArmor;
	public UILabel valueArmor;
	public int costArmor = 2000;
	public int armorMax = 200;
	/// <summary>
	/// tempArmor is the staged level shown on the gauge, and playerArmor is the confirmed level it
	/// cannot drop below.
	/// </summary>
	private int tempArmor;
	private int playerSpeed;
	public UISlider gageSpeed;
	public GameObject gagePointSpeed;
	public UILabel valueSpeed;
	public int costSpeed = 2000;
	public int speedMax = 200;
	private int tempSpeed;
	private int playerBooster;
	public UISlider gageBooster;
	public GameObject gagePointBooster;
	public UILabel valueBooster;
	public int costBooster = 2000;
	public int boosterMax = 200;
	private int tempBooster;

	//weapon upgrade	
	private int gunPower;
	public UISlider gageGunPower;
	public int costGunPower = 2000;
	public int gunPowerMax = 200;
	private int gunCapacity;
	public UILabel labelGunCapacity;
	public int costGunCapacity = 2000;
	public int gunCapaMax = 3000;
	private int missilePower;
	public UISlider gageMissilePower;
	public int costMissPower = 2000;
	public int missPowerMax = 200;
	private int missileCapacity;
	public UILabel labelMissileCapacity;
	public int costMissCapacity = 2000;
	public int missCapaMax = 24;
	
	//weapon effect
	public GameObject effectUpgradeWeapon;
	
	//popup
	public GameObject popupConfirm;
	public UILabel popupMessage;
	private bool quitPopupToggle;
	public float displayTime = 1.5f;
	public float aniFinishTime = 1.5f;
	
	/// <summary>
	/// Marker targets are the gauge ratio times 468, so a gauge at 0.5 puts its marker at x 234.
	/// </summary>
	private float armorPointX;
	private float speedPointX;
	private float boosterPointX;
	
	void Start() {
		// GetData must run first, because every field copied below comes from ProjectDataControl.
		GetData();
		scoreTotal.text = "$ " + scoreSum.ToString("n0");
		tempArmor = playerArmor;
		tempSpeed = playerSpeed;
		tempBooster = playerBooster;
		
		popupConfirm.transform.FindChild("Contents_Weapons").active = false;
		popupConfirm.transform.FindChild("Contents_Weapons/Button_Yes").gameObject.SetActive(false);
		popupConfirm.transform.FindChild("Contents_Weapons/Button_No").gameObject.SetActive(false);
		popupConfirm.transform.FindChild("Popup_Animation").transform.animation["Popup_close"].wrapMode = WrapMode.Once;
		popupConfirm.transform.FindChild("Popup_Animation").transform.animation["Popup_open"].wrapMode = WrapMode.Once;
		popupConfirm.transform.FindChild("Popup_Animation").animation["Popup_close"].speed = 1.2f;
		popupConfirm.transform.FindChild("Popup_Animation").animation["Popup_open"].speed = 1.2f;
		// The close animation is played and the popup deactivated, so the screen starts closed
		// with quitPopupToggle false.
		popupConfirm.transform.FindChild("Popup_Animation").animation.Play("Popup_close");
		popupConfirm.transform.FindChild("Popup_Animation").animation.Stop("Popup_open");
		popupConfirm.SetActive(false);
		// updateValue sets the gauge values, so it must run before the marker positions are
		// derived from them.
		updateValue();
		armorPointX = gageArmor.value * 468;
		speedPointX = gageSpeed.value * 468;
		boosterPointX = gageBooster.value * 468;
		gagePointArmor.transform.localPosition = new Vector3(gageArmor.value * 468, 0, 0);
		gagePointSpeed.transform.localPosition = new Vector3(gageSpeed.value * 468, 0, 0);
		gagePointBooster.transform.localPosition = new Vector3(gageBooster.value * 468, 0, 0);
		effectUpgradeWeapon.SetActive(false);
	}
	
	void Update() {
		// Markers ease toward their point fields at a rate of 2 per second and show only confirmed
		// levels, because those change only on load and on a confirmed player upgrade.
		gagePointArmor.transform.localPosition = new Vector3(Mathf.Lerp(gagePointArmor.transform.localPosition.x, armorPointX, Time.deltaTime * 2), 0, 0);
		gagePointSpeed.transform.localPosition = new Vector3(Mathf.Lerp(gagePointSpeed.transform.localPosition.x, speedPointX, Time.deltaTime * 2), 0, 0);
		gagePointBooster.transform.localPosition = new Vector3(Mathf.Lerp(gagePointBooster.transform.localPosition.x, boosterPointX, Time.deltaTime * 2), 0, 0);
	}

	private void GetData() {
		scoreSum = ProjectDataControl.scoreSumAll;

		playerArmor = ProjectDataControl.playerArmor;
		playerSpeed = ProjectDataControl.playerSpeed;
		playerBooster = ProjectDataControl.playerBooster;

		gunPower = ProjectDataControl.gunPower;
		gunCapacity = ProjectDataControl.gunCapacity ;
		missilePower = ProjectDataControl.missilePower ;
		missileCapacity = ProjectDataControl.missileCapacity ;
	}

	private void SaveData() {
		// The save key is the MD5 hash of a fixed UTF-8 string, so every save produces the same
		// 16-byte key.
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] saveKey = md5.ComputeHash(Encoding.UTF8.GetBytes("SECRET_KEY_PLACEHOLDER"));
		
		ProjectDataControl.scoreSumAll = scoreSum;
		SecurityPlayerPrefs.SetString("9", scoreSum.ToString(), saveKey);

		ProjectDataControl.playerArmor = playerArmor;
		ProjectDataControl.playerSpeed = playerSpeed;
		ProjectDataControl.playerBooster = playerBooster;
		// Stats are joined with "&" in a fixed order, so armor 50, speed 25 and booster 10 are
		// stored as "50&25&10".
		SecurityPlayerPrefs.SetString("70", playerArmor.ToString() + "&" + playerSpeed.ToString() + "&" + playerBooster.ToString(), saveKey);

		ProjectDataControl.gunPower = gunPower;
		ProjectDataControl.gunCapacity = gunCapacity ;
		ProjectDataControl.missilePower=missilePower ;
		ProjectDataControl.missileCapacity=missileCapacity ;
		SecurityPlayerPrefs.SetString("71", gunPower.ToString() + "&" + gunCapacity.ToString() + "&" + missilePower.ToString() + "&" + missileCapacity.ToString(), saveKey);
	}

	void updatePlayerGage() {
		scoreTotal.text = "$ " + scoreSum.ToString("n0");
		labelCost.text = "$ - " + costSum.ToString("n0");

		// Each gauge is the staged level over its max: tempArmor 50 with armorMax 200 gives 0.25
		// and the label "25%".
		gageArmor.value = (float)tempArmor/(float)armorMax;
		valueArmor.text = (gageArmor.value * 100).ToString("G7") + "%";
		gageSpeed.value = (float)tempSpeed/(float)speedMax;
		valueSpeed.text = (gageSpeed.value * 100).ToString("G7") + "%";
		gageBooster.value = (float)tempBooster/(float)boosterMax;
		valueBooster.text = (gageBooster.value * 100).ToString("G7") + "%";
	}

	void updateValue() {
		updatePlayerGage();

		gageGunPower.value = (float)gunPower / (float)gunPowerMax;
		// Once capacity reaches or passes its max, the label gains a "MAX " prefix.
		if(gunCapacity < gunCapaMax){
			labelGunCapacity.text = gunCapacity.ToString();
		}
		else{
			labelGunCapacity.text = "MAX " + gunCapacity.ToString();
		}
		
		gageMissilePower.value = (float)missilePower / (float)missPowerMax;
		if(missileCapacity < missCapaMax){
			labelMissileCapacity.text = missileCapacity.ToString();
		}
		else{
			labelMissileCapacity.text = "MAX " + missileCapacity.ToString();
		}
	}

	public void PlayerPopup() {
		// Opens only when something is staged, and the popup shows the combined cost.
		if(costSum > 0){
			upgradeType = "player";
			// Korean text is used when the system language is Korean and English otherwise; both
			// end with the cost inside an NGUI color tag.
			if(Application.systemLanguage.ToString() == "Korean"){//language check
				popupMessage.text = "업그레이드 하시겠습니까?\n\n[ff0000]COST : $ -" + costSum.ToString("n0");
			}
			else{
				popupMessage.text = "WOULD YOU LIKE TO UPGRADE?\n\n[ff0000]COST : $ -" + costSum.ToString("n0");
			}
			PopupAniOpen();
		}
	}

	/// <summary>
	/// Discards staged player changes; money is reloaded from ProjectDataControl.scoreSumAll, which
	/// SaveData updates after each confirm.
	/// </summary>
	public void ResetData() {
		tempArmor = playerArmor;
		tempSpeed = playerSpeed;
		tempBooster = playerBooster;
		scoreSum = ProjectDataControl.scoreSumAll;
		costSum = 0;
		updateValue();
	}

	/// <summary>
	/// Blinks the total twice over about 0.8 seconds as the not-enough-money signal.
	/// </summary>
	IEnumerator LackMoney() {
		yield return new WaitForSeconds(0.2f);
		scoreTotal.text = string.Empty;
		yield return new WaitForSeconds(0.2f);
		scoreTotal.text = "$ " + scoreSum.ToString("n0");
		yield return new WaitForSeconds(0.2f);
		scoreTotal.text = string.Empty;
		yield return new WaitForSeconds(0.2f);
		scoreTotal.text = "$ " + scoreSum.ToString("n0");
	}
	
	//player change start
	public void AddArmor() {
		// Money is checked before the max, so a player at max armor with too little money still
		// sees the blink. Example: scoreSum 5000 and costArmor 2000 leave scoreSum 3000 and
		// costSum 2000, and armor goes up by 10.
		if(scoreSum >= costArmor) {
			if(tempArmor < armorMax) {
				tempArmor = tempArmor + 10;
				costSum = costSum + costArmor;
				scoreSum = scoreSum - costArmor;
				updatePlayerGage();
			}
		} else {
			StartCoroutine(LackMoney());
		}
	}
	
	public void SubArmor() {
		// Only staged steps can be undone; each one refunds its cost into scoreSum.
		if(tempArmor > playerArmor) {
			tempArmor = tempArmor - 10;
			costSum = costSum - costArmor;
			scoreSum = scoreSum + costArmor;
			updatePlayerGage();
		}
	}
	
	public void AddSpeed() {
		if(scoreSum >= costSpeed) {
			if(tempSpeed < speedMax) {
				// Speed and booster rise in steps of 5, while armor rises in steps of 10.
				tempSpeed = tempSpeed + 5;
				costSum = costSum + costSpeed;
				scoreSum = scoreSum - costSpeed;
				updatePlayerGage();
			}
		} else {
			StartCoroutine(LackMoney());
		}
	}
	
	public void SubSpeed() {
		if(tempSpeed > playerSpeed) {
			tempSpeed = tempSpeed - 5;
			costSum = costSum - costSpeed;
			scoreSum = scoreSum + costSpeed;
			updatePlayerGage();
		}
	}
	
	public void AddBooster() {
		if(scoreSum >= costBooster) {
			if(tempBooster < boosterMax) {
				tempBooster = tempBooster + 5;
				costSum = costSum + costBooster;
				scoreSum = scoreSum - costBooster;
				updatePlayerGage();
			}
		} else {
			StartCoroutine("LackMoney");
		}
	}
	
	public void SubBooster() {
		if(tempBooster > playerBooster) {
			tempBooster = tempBooster - 5;
			costSum = costSum - costBooster;
			scoreSum = scoreSum + costBooster;
			updatePlayerGage();
		}
	}
	
	//player change finish
	
	//weapon upgrade start
	
	public void upgradeGunPower() {
		// ResetData drops staged player changes, so the cost test below runs against the saved
		// total.
		ResetData();
		if(gunPower < gunPowerMax) {
			// The test is strict: with cost 2000 and scoreSum 2000 the blink runs instead of the
			// popup.
			if(costGunPower < scoreSum) {
				upgradeType = "gunPower";
				// Power is shown halved, so the +50 step reads as +25%: gunPower 100 is displayed
				// as "50% -> 75%".
				popupMessage.text = "GUN POWER\n" + (gunPower/2).ToString() + "% -> [00ff00]" + ((gunPower/2) + 25).ToString() + "%[-]" + "\n[ff0000]COST : $ -" + costGunPower.ToString("n0");
				PopupAniOpen();
			} else {
				StartCoroutine("LackMoney");
			}
		}
	}
	
	public void upgradeGunCapa() {
		ResetData();
		if(gunCapacity < gunCapaMax) {
			if(costGunCapacity < scoreSum) {
				upgradeType = "gunCapacity";
				// Each capacity upgrade adds 600 bullets; missile capacity adds 6.
				popupMessage.text = "BULLET CAPACITY\n" + gunCapacity.ToString() + " -> [00ff00]" + (gunCapacity + 600) .ToString() + "[-]\n[ff0000]COST : $ -" + costGunCapacity.ToString("n0");
				PopupAniOpen();
			} else {
				StartCoroutine("LackMoney");
			}
		}
	}
	
	public void upgradeMissPower() {
		ResetData();
		if(missilePower < missPowerMax) {
			if(costMissPower < scoreSum) {
				upgradeType = "missilePower";
				popupMessage.text = "MISSILE POWER\n" + (missilePower/2).ToString() + "% -> [00ff00]" + ((missilePower/2) + 25).ToString() + "%[-]" + "\n[ff0000]COST : $ -" + costMissPower.ToString("n0");
				PopupAniOpen();
			} else {
				StartCoroutine("LackMoney");
			}
		}
	}
	
	public void upgradeMissCapa() {
		ResetData();
		if(missileCapacity < missCapaMax) {
			if(costMissCapacity < scoreSum) {
				upgradeType = "missileCapacity";
				popupMessage.text = "MISSILE CAPACITY\n" + missileCapacity.ToString() + " -> [00ff00]" + (missileCapacity + 6) .ToString() + "[-]" + "\n[ff0000]COST : $ -" + costMissCapacity.ToString("n0");
				PopupAniOpen();
			} else {
				StartCoroutine("LackMoney");
			}
		}
	}
	
	public void Confirmupgrade() {
		StartCoroutine(ConfirmWait());
	}

	IEnumerator ConfirmWait() {
		// The wait lets the close animation finish before the change and its effect appear.
		PopupAniClose();
		yield return new WaitForSeconds(aniFinishTime);
		switch(upgradeType) {
		case "player":
			effectUpgradeWeapon.SetActive(true);
			effectUpgradeWeapon.transform.localPosition = new Vector3(300, 0, 0);
			// For player upgrades, money was already deducted while staging, so only costSum is
			// cleared here.
			playerArmor = tempArmor;
			playerSpeed = tempSpeed;
			playerBooster = tempBooster;
			scoreTotal.text = "$ " + scoreSum.ToString("n0");
			costSum = 0;
			labelCost.text = "$ -" + costSum.ToString("n0");
			// The gauges already show the staged values, which are now confirmed, so the markers
			// start easing toward them.
			armorPointX = gageArmor.value * 468;
			speedPointX = gageSpeed.value * 468;
			boosterPointX = gageBooster.value * 468;
			break;
		case "gunPower":
			effectUpgradeWeapon.SetActive(true);
			effectUpgradeWeapon.transform.localPosition = new Vector3(-328, 54, 0);
			// For weapon upgrades, ResetData had restored scoreSum, so the cost is deducted here.
			scoreTotal.text = "$ " + (scoreSum -= costGunPower).ToString("n0");
			gunPower+=50;
			updateValue();
			break;
		case "gunCapacity":
			effectUpgradeWeapon.SetActive(true);
			effectUpgradeWeapon.transform.localPosition = new Vector3(-74, 54, 0);
			scoreTotal.text = "$ " + (scoreSum -= costGunCapacity).ToString("n0");
			gunCapacity+=600;
			updateValue();
			break;
		case "missilePower":
			effectUpgradeWeapon.SetActive(true);
			effectUpgradeWeapon.transform.localPosition = new Vector3(-328, -240, 0);
			scoreTotal.text = "$ " + (scoreSum -= costMissPower).ToString("n0");
			missilePower+=50;
			updateValue();
			break;
		case "missileCapacity":
			effectUpgradeWeapon.SetActive(true);
			effectUpgradeWeapon.transform.localPosition = new Vector3(-62, -240, 0);
			scoreTotal.text = "$ " + (scoreSum -= costMissCapacity).ToString("n0");
			missileCapacity+=6;
			updateValue();
			break;
		}
		upgradeType = string.Empty;
		// Saves even when upgradeType matched no case.
		SaveData();
	}
	
	public void PopupAniOpen() {
		// quitPopupToggle is false while closed and true once fully open. Mid-animation
		// only the opposite request is ignored.
		if(!quitPopupToggle) {
			popupConfirm.SetActive(true);
			popupConfirm.transform.FindChild("Popup_Animation").animation.Play("Popup_open");
			// The Yes and No buttons appear only after displayTime, when popupWaitSec sets the
			// toggle.
			StartCoroutine(popupWaitSec(1));
		}
	}
	
	public void PopupAniClose() {
		if(quitPopupToggle) {
			// The buttons are hidden at once; the popup itself is deactivated after aniFinishTime.
			popupConfirm.transform.FindChild("Contents_Weapons/Button_Yes").gameObject.SetActive(false);
			popupConfirm.transform.FindChild("Contents_Weapons/Button_No").gameObject.SetActive(false);
			popupConfirm.transform.FindChild("Contents_Weapons").active = false;
			popupConfirm.transform.FindChild("Popup_Animation").animation.Play("Popup_close");
			StartCoroutine(popupWaitSec(2));
		}
	}
	
	/// <summary>
	/// Type 1 finishes opening and sets the toggle, type 2 finishes closing and clears it, each only
	/// after its wait.
	/// </summary>
	IEnumerator popupWaitSec(int _type) {
		if(_type == 1) {
			yield return new WaitForSeconds(displayTime);
			quitPopupToggle = true;
			popupConfirm.transform.FindChild("Contents_Weapons/Button_Yes").gameObject.SetActive(true);
			popupConfirm.transform.FindChild("Contents_Weapons/Button_No").gameObject.SetActive(true);
			popupConfirm.transform.FindChild("Contents_Weapons").active = true;
		} else if(_type == 2) {
			yield return new WaitForSeconds(aniFinishTime);
			quitPopupToggle = false;
			popupConfirm.SetActive(false);
		}
	}
	
}
