/*
 * Runs a settings popup that confirms either a data reset or a logout. Opening plays the open
 * animation and, after diplayTime, shows the matching contents and sets resetPopupToggle. Closing
 * hides the contents and deactivates the popup after aniFinishTime. All timed steps go through
 * popupWaitSec, chosen by an integer code.
 */
using UnityEngine;
using System.Collections;

public class RankingManager : MonoBehaviour {
	////////////////////////////////
	public GameObject popupMain;
	public GameObject alertObject;
	bool resetPopupToggle;
	public float diplayTime = 1.5f;
	public float aniFinishTime = 1.5f;
	
	// Use this for initialization
	void Start () {
		// Both content panels start hidden and the open animation is stopped, so the popup begins
		// in its closed state before being deactivated.
		popupMain.transform.FindChild("Contents_Reset").active = false;
		popupMain.transform.FindChild("Contents_Logout").active = false;
		
		popupMain.transform.FindChild("Popup_Animation").transform.animation["Popup_close"].wrapMode = WrapMode.Once;
		popupMain.transform.FindChild("Popup_Animation").transform.animation["Popup_open"].wrapMode = WrapMode.Once;
		popupMain.transform.FindChild("Popup_Animation").animation.Play("Popup_close");
		popupMain.transform.FindChild("Popup_Animation").animation.Stop("Popup_open");
		
		popupMain.SetActive(false);
		alertObject.SetActive(false);
	}
	
	public void PopupResetOpen(){
		// The toggle is set (open) or cleared (closed) only after the delay in popupWaitSec, so while
		// the animation plays the other button does nothing.
		if(!resetPopupToggle){
			popupMain.SetActive(true);
			alertObject.SetActive(true);
			popupMain.transform.FindChild("Popup_Animation").animation.Play("Popup_open");
			StartCoroutine(popupWaitSec(1));
		}
	}
	public void PopupResetClose(){
		if(resetPopupToggle){
			alertObject.SetActive(false);
			popupMain.transform.FindChild("Contents_Reset").active = false;
			popupMain.transform.FindChild("Contents_Logout").active = false;
			popupMain.transform.FindChild("Popup_Animation").animation.Play("Popup_close");
			StartCoroutine(popupWaitSec(2));
		}
	}
	/// <summary>
	/// Deletes every PlayerPrefs key. After 1 second the coroutine loads the "refresh" scene and
	/// then quits.
	/// </summary>
	public void ResetAllData(){
		// 초기화한 데이터 PlayerPrefs 삭제
		
		
		PlayerPrefs.DeleteAll();
		Debug.Log ("Deleted PlayerPrefs Data!");
		
		StartCoroutine(popupWaitSec(3));
	}
	public void PopupLogoutOpen(){
		if(!resetPopupToggle){
			popupMain.SetActive(true);
			popupMain.transform.FindChild("Popup_Animation").animation.Play("Popup_open");
			StartCoroutine(popupWaitSec(4));
		}
	}
	public void Corfirmlogout(){
		StartCoroutine(popupWaitSec(5));
	}
	/// <summary>
	/// Codes: 1 shows the reset contents, 2 finishes closing, 3 follows a data reset, 4 shows the
	/// logout contents, 5 follows a confirmed logout.
	/// </summary>
	IEnumerator popupWaitSec(int _type){
		if(_type == 1){
			yield return new WaitForSeconds(diplayTime);
			resetPopupToggle = true;
			popupMain.transform.FindChild("Contents_Reset").active = true;
		}else if(_type == 2){
			yield return new WaitForSeconds(aniFinishTime);
			resetPopupToggle = false;
			popupMain.SetActive(false);
		}else if(_type == 3){
			yield return new WaitForSeconds(1f);
			Application.LoadLevel("refresh");
			Application.Quit();
		}else if(_type == 4){
			yield return new WaitForSeconds(diplayTime);
			resetPopupToggle = true;
			popupMain.transform.FindChild("Contents_Logout").active = true;
		}else if(_type == 5){
			yield return new WaitForSeconds(1f);
			// Loads the "refresh" scene, then "8_ranking".
			Application.LoadLevel("refresh");
			Application.LoadLevel("8_ranking");
		}
	}
}
