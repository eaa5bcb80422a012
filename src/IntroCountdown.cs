/*
 * Runs the pre-launch screen. Start freezes time, so the intro coroutine, the gate Invoke and the
 * Update counters only advance after StartEngine restores time scale 1. From then on the booster
 * gauge fills after delayBooster, a 9-second label counts down, and after introCountdown seconds
 * the scene manager is told to enter the game.
 */
using UnityEngine;
using System.Collections;

public class IntroCountdown : MonoBehaviour {
	
	public GameObject startButton;
	public GameObject guideButton;
	public GameObject dropShipGate;
	public UISlider boosterGage;
	public UILabel boosterLabel;
	bool boosterOn;
	public UILabel tempTimeLabel;
	public float introCountdown = 10;
	public AudioClip startSound;
	public float gateDelay = 5;
	public float delayBooster =4.0f;
	/// <summary>
	/// -1 means the engine has not started; StartEngine sets it to 0 to begin the countdown.
	/// </summary>
	float elapsedTime = -1;

	void Start () {
		Time.timeScale = 0f;
		StartCoroutine(WaitIntro());
		dropShipGate.animation.Stop();
		Invoke ("OpenGate", gateDelay);
		boosterGage.value = 0;
		boosterLabel.text = "0.0%";
	}

void OpenGate()
{
	dropShipGate.animation.Play("Take 001");
}
	IEnumerator WaitIntro() {
		yield return new WaitForSeconds(introCountdown);
		goInGame();
	}
	

	public void goInGame()
	{
		GameObject.Find("SceneManager").SendMessage("goInGame");
	}

	public void StartEngine()
	{
		Time.timeScale = 1;
		startButton.SetActive (false);
		guideButton.SetActive(false);
		this.audio.clip = startSound;
		this.audio.volume = 1.0f;
		this.audio.Play ();
		Invoke ("BoosterStart", delayBooster);
		elapsedTime = 0;
	}

	void BoosterStart()
	{
		boosterOn = true;
	}

	void Update()
	{
		if (boosterOn && boosterGage.value <1)
		{
			boosterGage.value += Time.deltaTime * 0.5f;
			boosterLabel.text = string.Format("{0:00.0}",(boosterGage.value*100)) + " %";
				}

		if (elapsedTime >=0)
		    {
			elapsedTime += Time.deltaTime;
			if (elapsedTime <9.0f)
			{
				tempTimeLabel.text = string.Format("{0:00}", (9.0f-elapsedTime));
			}
		}
	}

}
