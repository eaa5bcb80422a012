/*
 * Button handlers that move between scenes by name. Most reset the time scale to 1, then load the
 * "refresh" scene followed by the target scene; goTitle, goStaff and quitApp do not reset the time
 * scale. goLobbyfromTitle sends a player whose guide step is still 0 straight into a practice
 * game. gameStart can delay the intro scene with a coroutine.
 */
using UnityEngine;
using System;
using System.Collections;

public class SceneManagement : MonoBehaviour {
	#region secnario
//1 타이틀
//2 런치
//3 참고
//4 인트로
//5 일반
//6 리절트
//7 스탭
//8 랭킹
//9 무장
//10 무장B
	#endregion
	
	string titleScene = "1_title";
	string lobbyScene = "2_lobby";
	string informationScene = "3_information";
	string introScene = "4_intro";
	string inGameScene = "5_inGame";
	string resultScene = "6_result";
	string staffScene = "7_staff";
	string rankingScene = "8_ranking";
	string reinforceScene = "9_reinforce";
	string upgradeBaseWeapon = "10_upgradeBaseWeapon";
	string refreshScene = "refresh";
	void Awake()
	{
		// Asks for 60 frames per second; the setting applies to the whole application.
		Application.targetFrameRate = 60;
	}

	/// <summary>
	/// A scene can leave the time scale at 0, as SetupData does on first launch, so handlers
	/// restore normal speed before loading.
	/// </summary>
	void SetTimeScale () {
		Time.timeScale = 1.0f;
	}
	public void goTitle()
	{
		Application.LoadLevel(refreshScene);
		Application.LoadLevel(titleScene);
	}

	public void goLobby()
	{
		SetTimeScale ();
		Application.LoadLevel(refreshScene);
		Application.LoadLevel(lobbyScene);
	}
    #region 본격준비
	public void goLobbyfromTitle()
	{
		// Key "8" holds the guide step, and SetupData writes "0" on first launch; the step moves
		// to 1 before practice starts, so this detour happens once.
		ProjectDataControl.guideMessage = Convert.ToInt16 (PlayerPrefs.GetString ("8"));
		if (ProjectDataControl.guideMessage == 0) {
			ProjectDataControl.guideMessage = 1;
			PlayerPrefs.SetString("8", ProjectDataControl.guideMessage.ToString());
			ProjectDataControl.practiceMode = true;
			Application.LoadLevel(refreshScene);
			Application.LoadLevel(inGameScene);
		} else {
			goLobby ();
		}
	}
#endregion
	public void goInformation()
	{
		SetTimeScale ();
		Application.LoadLevel(refreshScene);
		Application.LoadLevel(informationScene);
	}
	public void goStaff()
	{
		Application.LoadLevel(refreshScene);
		Application.LoadLevel(staffScene);
	}


	public void gameStart()
	{	
		SetTimeScale ();
		// optionIntro 0 waits 4 seconds and then opens the intro; any other value goes straight
		// into the game. WaitForSeconds uses scaled time, which is why the time scale is reset
		// first.
		if (ProjectDataControl.optionIntro == 0) {
			StartCoroutine (WaitSecScene (4f));
		} else {
			Application.LoadLevel (refreshScene);
			Application.LoadLevel (inGameScene);
		}
	}
	IEnumerator WaitSecScene(float _s)
	{
		yield return new WaitForSeconds(_s);
		Application.LoadLevel(refreshScene);
		Application.LoadLevel(introScene);
	}

	public void goInGame()
	{
		SetTimeScale ();
		Application.LoadLevel(refreshScene);
		Application.LoadLevel(inGameScene);
	}

	public void goResult()
	{
		SetTimeScale ();
		Application.LoadLevel(refreshScene);
		Application.LoadLevel(resultScene);
	}
	public void quitApp()
	{
		Application.LoadLevel(refreshScene);
		// The refresh scene is requested before Application.Quit, as in the other handlers.
		Application.Quit ();
	}
	public void goRanking()
	{
		SetTimeScale ();
		Application.LoadLevel(refreshScene);
		Application.LoadLevel(rankingScene);
	}

	public void goReinforce()
	{
		SetTimeScale ();
		Application.LoadLevel(refreshScene);
		Application.LoadLevel(reinforceScene);
	}
	public void goUpgradeBaseWeapon()
	{
		SetTimeScale ();
		Application.LoadLevel(refreshScene);
		Application.LoadLevel(upgradeBaseWeapon);
	}
	public void goWebFacebook()
	{
		Debug.Log ("GotoFacebook");
		Application.OpenURL ("https://social.example/game-page/");
	}
	public void goWebYoutubeGuide()
	{
		Application.OpenURL ("https://video.example/guide");
	}
	public void gotoPaidVersion()
	{
		Debug.Log ("GotoPaidVersion");
		Application.OpenURL ("http://www.itunes.com/");
	}
}
