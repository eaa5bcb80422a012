/*
 * Shows the weapon message once, two seconds into non-practice stage 1, then destroys the message
 * and this object.
 */
using UnityEngine;

public class AboutControl : MonoBehaviour {

	public GameObject advWeaponMsg;

	// Use this for initialization
	void Start () {
		if (!ProjectDataControl.practiceMode &&ProjectDataControl.currentStageNum == 1 && ProjectDataControl.guideMessage == 2)
		{
			// Moving past 2 keeps later loads from repeating it.
			ProjectDataControl.guideMessage = 3;
			Invoke("Stage1First", 2f);
		}
	}

	void Stage1First()
	{
		advWeaponMsg.SetActive(true);
		Destroy(advWeaponMsg, 4f);
		Destroy(gameObject, 4.5f);
	}
}
