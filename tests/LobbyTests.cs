/*
 * Tests of the 2_lobby scene, each reached through ToLobby, which starts the host, sets guide step
 * "8", applies optional save edits and clicks through from the title. Hashed keys are written with
 * Secure and plain ones with PlayerPrefs, so edits are in place before the lobby reads them.
 * Restart reuses the same prefs file, which lets the tests check settings that persist across
 * starts. The tests cover the progress shown, stage marker moves, best records, stage table
 * values, the option and quit popups, renaming, guide hints, the tester name, fuel refill and game
 * start.
 */
using System;
using UnityEngine;
using Xunit;

public class LobbyTests : Play
{
	/// <summary>The title's first start seeds the save; past the first practice (guide step 1), then save changes, then the lobby.</summary>
	public static string ToLobby(Func<string[], string> run, Action save = null)
	{
		Host.Start();
		PlayerPrefs.SetString("8", "1");
		if (save != null) save();
		return run(new[] { "click goLobbyfromTitle", "wait 0.5" });
	}

	string Lobby(Action save = null) { return ToLobby(Run, save); }

	static Vector3 At(string name) { return Find(name).transform.position; }

	[Fact]
	public void ShowsSavedProgress()
	{
		// The first "10" field is the furthest stage: 3 shows SelStage3 but not SelStage4.
		// totalDescription lists the fourth, third, fifth and sixth fields, 5, 4, 6, 7.
		Lobby(() => { Secure("9", "12345"); Secure("10", "3&40000&4&5&6&7"); });
		var early = Run("show");
		var shown = Run("wait 0.6", "show");
		// The difficulty label is still empty right after arrival and is filled within 0.6 s.
		Assert.Contains("label labelDifficulty: \n", early);
		Assert.Contains("label labelDifficulty: [55558f]EASY  [-][af0000]BONUS x1", shown);
		Assert.Contains("label userName: MERCENARY0", shown);
		Assert.Contains("label textScoreSum: $ 12,345", shown);
		Assert.Contains("label totalDescription: 5\\n4\\n6\\n7", shown);
		Assert.Contains("label battleTime: 03:00", shown);
		Assert.Contains("button SelStage3", shown);
		Assert.DoesNotContain("button SelStage4", shown);
		Assert.Equal(At("SelStage3"), At("currentStage"));
		Assert.Contains("label countdownLife: FULL", shown);
		Assert.Contains("slider lifeGage: 1.00", shown);
	}

	[Fact]
	public void MarkerGlidesToTheNewStageAfterAClear()
	{
		// With a clear recorded for stage 1, the marker starts at stage 2. It reaches stage 3
		// between 1.5 and 6.5 s, plays the stage-up sound and resets clearStage to 0.
		Lobby(() => { Secure("10", "3&100&4&5&6&7"); ProjectDataControl.clearStage = 1; });
		Assert.Equal(At("SelStage2"), At("currentStage"));
		Assert.DoesNotContain("soundStageUp", Run("wait 1.5", "show"));
		Assert.Contains("label soundStageUp", Run("wait 5", "show"));
		Assert.Equal(At("SelStage3"), At("currentStage"));
		Assert.Equal(0, ProjectDataControl.clearStage);
	}

	[Theory]
	[InlineData(4, 2, true)]
	[InlineData(4, 4, false)]
	[InlineData(11, 11, true)]
	public void StageShowsItsRecordBelowTheFurthestAndStage11Always(int max, int stage, bool record)
	{
		// The record goes under key stage + 10, e.g. "12" for stage 2. Its 125 s show as 02:05,
		// and the first two counts appear swapped, as SPIDER BOMB 2 and CANNON DROID 1.
		Lobby(() => { Secure("10", max + "&100&0&0&0&0"); PlayerPrefs.SetString((stage + 10).ToString(), "125&A&1&2&3&4&80&NORMAL"); });
		var shown = Run("click SelStage" + stage, "show");
		// The record shows below the furthest stage and on stage 11 even when it is the furthest;
		// stage 4 of 4 shows CHALLENGE! instead.
		Assert.Equal(record, shown.Contains("label stageDescription: BEST SCORE------------\\n[6666aa]DIFFICULTY: NORMAL\\nCLEAR TIME: [02:05]\\n[-]- SPIDER BOMB: 2\\n- CANNON DROID: 1\\n- DRONE: 3\\n- TURRET: 4"));
		Assert.Equal(!record, shown.Contains("label stageDescription:                 CHALLENGE!"));
		if (record) Assert.Contains("label stageRank: A", shown);
		Assert.Equal(At("SelStage" + stage), At("currentStage"));
	}

	[Fact]
	public void StageTableValuesReachTheBattle()
	{
		// A furthest stage of 5 unlocks stage 4, whose table values give 04:00, night mode, depth
		// 40 and angle range 1.5.
		Lobby(() => Secure("10", "5&100&0&0&0&0"));
		Assert.Contains("label battleTime: 04:00", Run("click SelStage4", "show"));
		Assert.True(ProjectDataControl.nightMode);
		Assert.Equal(40f, ProjectDataControl.createDepth);
		Assert.Equal(1.5f, ProjectDataControl.createAngleRangeRad);
		Assert.False(ProjectDataControl.practiceMode);
	}

	[Fact]
	public void OptionsPopupSetsDifficultyVibrationAndIntro()
	{
		Lobby();
		// The option buttons appear between 1.9 and 2.1 s after the popup opens.
		Assert.DoesNotContain("SetDifficulty2", Run("click PopupOptionOpen", "wait 1.9", "show"));
		Assert.Contains("button SetDifficulty2", Run("wait 0.2", "show"));
		var labelBefore = Run("click SetDifficulty2", "click VibrationToggle", "click IntroToggle", "show");
		// The difficulty label still reads EASY right after the click and changes to NORMAL with
		// bonus x2 one second later.
		Assert.Contains("EASY", labelBefore);
		Assert.Equal(Find("2").transform.localPosition, Find("Selection").transform.localPosition);
		Assert.Contains("label labelDifficulty: [55558f]NORMAL  [-][af0000]BONUS x2", Run("wait 1", "show"));
		// Stored as plain strings: "97" holds difficulty 2, "98" vibration off and "99" intro on;
		// after Restart the toggles read them back.
		Assert.Equal("2", PlayerPrefs.GetString("97"));
		Assert.Equal("0", PlayerPrefs.GetString("98"));
		Assert.Equal("1", PlayerPrefs.GetString("99"));
		Assert.DoesNotContain("PopupOptionClose", Run("click PopupOptionClose", "wait 2.1", "show"));
		Restart();
		Lobby();
		Assert.Contains("toggle VibrationToggle: off", Run("click PopupOptionOpen", "wait 2.1", "show"));
		Assert.Contains("toggle IntroToggle: on", Run("show"));
	}

	[Fact]
	public void QuitPopupOpensFromItsButtonAndFromTheBackKeyWhenNoPopupIsUp()
	{
		Lobby();
		Assert.DoesNotContain("PopupQuitClose", Run("click PopupQuitOpen", "wait 1.9", "show"));
		Assert.Contains("button PopupQuitClose", Run("wait 0.2", "show"));
		Assert.DoesNotContain("PopupQuitClose", Run("click PopupQuitClose", "wait 2.1", "show"));
		// With no popup up, the escape key opens the quit popup; with the option popup up it does
		// not.
		Assert.Contains("button PopupQuitClose", Run("key escape down", "key escape up", "wait 2.1", "show"));
		Run("click PopupQuitClose", "wait 2.1");
		var shown = Run("click PopupOptionOpen", "wait 2.1", "key escape down", "key escape up", "wait 2.1", "show");
		Assert.DoesNotContain("PopupQuitClose", shown);
		Assert.Contains("button PopupOptionClose", shown);
		// Two quick opens followed by one close still leave the quit popup closed.
		Run("click PopupOptionClose", "wait 2.1", "click PopupQuitOpen", "click PopupQuitOpen", "wait 2.1");
		Assert.DoesNotContain("PopupQuitClose", Run("click PopupQuitClose", "wait 2.1", "show"));
	}

	[Fact]
	public void RenameKeepsTheNameAfterTheNextStart()
	{
		Lobby();
		// The typed name is stored on InputName and survives a restart from the same save file.
		Run("type userName Ace Pilot", "click InputName");
		Restart();
		Assert.Contains("label userName: Ace Pilot", Lobby() + Run("show"));
	}

	/// <summary>
	/// A hint shows at step 3 and advances the step to 4; step 4 shows nothing. Step 6 with stage
	/// 11 reached shows the boss popup and saves 7, but with 10 reached it stays at 6.
	/// </summary>
	[Theory]
	[InlineData(3, 5, "4", true, false)]
	[InlineData(4, 5, "4", false, false)]
	[InlineData(6, 11, "7", false, true)]
	[InlineData(6, 10, "6", false, false)]
	public void GuideHintsShowOnceAndAdvanceTheStep(int step, int max, string saved, bool hint, bool bossPopup)
	{
		Lobby(() => { PlayerPrefs.SetString("8", step.ToString()); Secure("10", max + "&0&0&0&0&0"); });
		var shown = Run("wait 2.1", "show");
		Assert.Equal(hint, shown.Contains("label guideMessage1"));
		Assert.Equal(bossPopup, shown.Contains("button PopupBossClearClose"));
		Assert.Equal(saved, PlayerPrefs.GetString("8"));
		// Two seconds later the hint is gone.
		Assert.DoesNotContain("guideMessage1", Run("wait 2", "show"));
	}

	[Theory]
	[InlineData("testuser01", true)]
	[InlineData("MERCENARY05", false)]
	public void TesterNameOpensEveryStage(string name, bool open)
	{
		Lobby(() => PlayerPrefs.SetString("2", name));
		// Only the tester name makes SelStage11 appear after tempStageButtonOn.
		Assert.Equal(open, Run("click tempStageButtonOn", "show").Contains("button SelStage11"));
	}

	/// <summary>
	/// The gauge follows lives out of 5: 2 of 5 gives 0.40, 3 gives 0.60 and 5 gives 1.00, FULL.
	/// </summary>
	[Theory]
	[InlineData(2, 200.5, "06:39", "0.40", "2")]
	[InlineData(1, 25 * 60, "09:59", "0.60", "3")]
	[InlineData(4, 60 * 60, "FULL", "1.00", "5")]
	public void FuelLivesRefillByTheTimePassed(int lives, double secondsAgo, string countdown, string gauge, string saved)
	{
		// The last fuel time is stored as the DateTime.ToBinary value of now minus the given
		// seconds.
		Lobby(() => { Secure("6", lives.ToString()); Secure("5", DateTime.Now.AddSeconds(-secondsAgo).ToBinary().ToString()); });
		var shown = Run("show");
		Assert.Contains("label countdownLife: " + countdown, shown);
		Assert.Contains("slider lifeGage: " + gauge, shown);
		// The refilled count is written back to the save as soon as the lobby opens.
		Assert.Equal(saved, Secure("6"));
	}

	[Fact]
	public void GameStartLeadsToTheHangarEvenWithoutFuel()
	{
		Lobby(() => Secure("6", "0"));
		// Even with 0 fuel, GameStart loads 9_reinforce.
		Assert.Contains("[scene] 9_reinforce", Run("click GameStart"));
	}
}
