/*
 * Builds the lobby scene. LobbyManager gets its labels, stage buttons and a popup holder for the
 * quit, option and boss-clear contents. StageManager, then LifeTimeSystem with its life countdown,
 * gauge and start button, then a back-button handler pointing at the scene manager follow in that
 * order.
 */
using UnityEngine;

/// <summary>2_lobby: saved progress, stage selection, the option, quit and boss-clear popups, fuel lives.</summary>
public static class LobbyScene
{
	// Scene values: the stage buttons sit on a line, one step apart; the difficulty choices likewise.
	static readonly Vector3 firstStage = new Vector3(-500, -200, 0);
	/// <summary>
	/// Stage i is placed at firstStage + stageStep * i, so SelStage3 (i = 2) lands at (-300, -120,
	/// 0).
	/// </summary>
	static readonly Vector3 stageStep = new Vector3(100, 40, 0);
	static readonly Vector3 difficultyStep = new Vector3(150, 0, 0);

	[Scene("2_lobby")]
	static void BuildLobby()
	{
		var sceneManager = Build.Script<SceneManagement>("SceneManager");
		Build.Buttons(sceneManager, null, "goRanking", "goInformation", "goReinforce");

		// First, so that its Awake loads the save before StageManager and LifeTimeSystem wake.
		var lobby = Build.Script<LobbyManager>("LobbyManager");
		var screen = lobby.gameObject;
		lobby.userName = Build.Label("userName", screen);
		Build.Buttons(lobby, screen, "InputName", "PopupQuitOpen", "PopupOptionOpen", "tempStageButtonOn");
		lobby.labelDifficulty = Build.Label("labelDifficulty", screen);
		lobby.textScoreSum = Build.Label("textScoreSum", screen);
		lobby.totalDescription = Build.Label("totalDescription", screen);
		lobby.battleTime = Build.Label("battleTime", screen);
		lobby.stageDescription = Build.Label("stageDescription", screen);
		lobby.stageRank = Build.Label("stageRank", screen);
		// The loop runs over the array LobbyManager already holds, so that array must be allocated
		// before this point; buttons are named SelStage1 upward.
		for (int i = 0; i < lobby.buttonStage.Length; i++)
		{
			lobby.buttonStage[i] = Build.Button("SelStage" + (i + 1), lobby, screen);
			// This sets the world position, not the local one.
			lobby.buttonStage[i].transform.position = firstStage + stageStep * i;
		}
		lobby.currentStage = Build.Obj("currentStage", screen);
		lobby.guideMessage1 = Build.Label("guideMessage1", screen).gameObject;
		lobby.soundStageUp = Build.Label("soundStageUp", screen).gameObject;
		lobby.soundStageUp.AddComponent<AudioSource>();

		lobby.popupMain = Build.Obj("popupMain");
		var quit = Build.Obj("Contents_Quit", lobby.popupMain);
		Build.Button("goTitle", sceneManager, quit);
		Build.Button("PopupQuitClose", lobby, quit);
		var option = Build.Obj("Contents_Option", lobby.popupMain);
		var difficulty = Build.Obj("Difficulty", option);
		Build.Obj("Selection", difficulty);
		for (int d = 1; d <= 3; d++)
		{
			var choice = Build.Obj(d.ToString(), difficulty);
			// Choices "1" to "3" sit at local x 150, 300 and 450 under Difficulty, beside the
			// Selection object.
			choice.transform.localPosition = difficultyStep * d;
			Build.Button("SetDifficulty" + d, lobby, choice);
		}
		// Each UIToggle is added onto its own button object.
		lobby.vibrationToggle = Build.Button("VibrationToggle", lobby, option).AddComponent<UIToggle>();
		lobby.introToggle = Build.Button("IntroToggle", lobby, option).AddComponent<UIToggle>();
		Build.Button("PopupOptionClose", lobby, option);
		Build.Button("PopupBossClearClose", lobby, Build.Obj("Contents_ClearBoss", lobby.popupMain));
		Build.Animated("Popup_Animation", lobby.popupMain, "Popup_open", "Popup_close");
		Build.Fill(lobby);

		lobby.stageManager = Build.Script<StageManager>("StageManager").gameObject;

		var life = Build.Script<LifeTimeSystem>("LifeTimeSystem");
		life.countdownLife = Build.Label("countdownLife", life.gameObject);
		life.lifeGage = Build.Script<UISlider>("lifeGage", life.gameObject);
		Build.Button("GameStart", life, life.gameObject);
		Build.Fill(life);

		Build.Script<AndroidBackButton>("AndroidBackButton").recieveObject = sceneManager.gameObject;
	}
}
