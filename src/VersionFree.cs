/*
 * Shows and hides the paid-version popup and opens linkStore, which Start sets to paidAndroid; the
 * iOS button is hidden at start.
 */
using UnityEngine;

public class VersionFree : MonoBehaviour {

	public GameObject versionFreePopup;
	public string paidIOS;
	public string paidAndroid;

	public GameObject buttonIOS;
	public GameObject buttonAndroid;

	private string linkStore;

	// Use this for initialization
	void Start () {
		linkStore = paidAndroid;
		buttonIOS.SetActive(false);
		versionFreePopup.SetActive(false);
	}

	public void OpenPopup(){
		versionFreePopup.SetActive(true);
	}

	public void ClosePopup(){
		versionFreePopup.SetActive(false);
	}

	public void GotoStore(){
		Application.OpenURL(linkStore);
	}
}
