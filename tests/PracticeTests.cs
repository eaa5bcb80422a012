/*
 * Plays the first-start tutorial in the practice battle, where each guide step stops at a message
 * with a TimeOn button. The tests check the order and timing of the steps and that only driving
 * time counts toward the booster step. They also check that a replay from the information page
 * shows the back button at once, and that a normal battle removes the guide. FirstPractice starts
 * the host, clicks TimeScaleOne, then goes on from the title before running the given commands.
 */
using UnityEngine;
using Xunit;

public class PracticeTests : Play
{
	/// <summary>The title's first start leads into practice; time stands at the first guide step.</summary>
	string FirstPractice(params string[] then)
	{
		Host.Start();
		Run("click TimeScaleOne", "click goLobbyfromTitle");
		return Run(then);
	}

	[Fact]
	public void FirstStartWalksThroughEveryGuideStepToTheBackButton()
	{
		string hud = FirstPractice("wait 0.1", "show");
		Assert.Contains("label labelScore: 00000", hud);
		Assert.Contains("label labelMessage: TUTORIAL", hud);
		Assert.Contains("label textTutorial", hud);
		// None of the combat or navigation buttons is offered at the first step.
		foreach (var hidden in new[] { "PauseToogle", "FireMissile", "FireLaser", "SetLandmine", "FireWeapon", "OpenFire", "boosterUp", "goInformation" })
			Assert.DoesNotContain("button " + hidden, hud);

		string joystick = Run("wait 4", "show", "wait 5", "show");
		Assert.Contains("label joystickMsg", joystick);
		// Two dumps 5 s apart both read 00:04, so the play clock is stopped at the joystick step.
		Assert.Equal(2, Count(joystick, "label labelPlayTime: 00:04"));
		Assert.Contains("button TimeOn", joystick);

		Assert.Contains("label boosterMsgL", Run("click TimeOn", "stick L 0 1", "wait 12.1", "show"));
		string sideStep = Run("click TimeOn", "press boosterUp", "wait 13", "show");
		Assert.Contains("label sideStep", sideStep);
		Assert.Contains("button AvoidL", sideStep);
		Assert.Contains("button TimeOn", sideStep);

		Assert.Contains("label radarItem", Run("click TimeOn", "release boosterUp", "stick L 0 0", "wait 21", "show"));
		Assert.NotNull(Find("ReloadParachute(Clone)"));
		string gun = Run("wait 25", "show");
		Assert.Contains("label gunMsg", gun);
		Assert.Contains("button OpenFire", gun);

		Run("click TimeOn", "wait 11");
		var target = Find("EnemyPractice(Clone)");
		Assert.NotNull(target);
		// Driving right while firing for 15 s destroys the target, and a new one has spawned a
		// second later.
		Run("stick L 1 0", "press OpenFire", "wait 15", "release OpenFire", "stick L 0 0", "wait 1");
		Assert.True(target == null);
		Assert.NotNull(Find("EnemyPractice(Clone)"));

		string missile = Run("wait 9", "show");
		Assert.Contains("label missileMsg", missile);
		Assert.Contains("button FireMissileA", missile);
		string bomb = Run("click TimeOn", "wait 13", "show");
		Assert.Contains("label bombMsg", bomb);
		// BomberOn adds 20000 to scoreSum while the displayed score stays 00000.
		string bombing = Run("click TimeOn", "click BomberOn", "show");
		Assert.Contains("label labelMessage: ..2", bombing);
		Assert.Contains("label labelScore: 00000", bombing);
		Assert.Equal(20000, ProjectDataControl.scoreSum);

		// The back button appears between 12 and 13.1 s after bombing.
		Assert.DoesNotContain("goInformation", Run("wait 12", "show"));
		Assert.Contains("button goInformation", Run("wait 1.1", "show"));
		Assert.Contains("[scene] 3_information", Run("click goInformation"));
	}

	[Fact]
	public void OnlyTimeSpentDrivingCountsTowardTheBoosterStep()
	{
		// Six seconds of driving and ten standing still are not enough; a further 6.1 s of driving
		// brings the total to the 12.1 s the full walkthrough uses.
		FirstPractice("wait 4.1", "click TimeOn", "stick L 0 1", "wait 6", "stick L 0 0", "wait 10");
		Assert.DoesNotContain("boosterMsgL", Run("show"));
		Assert.Contains("label boosterMsgL", Run("stick L 1 0", "wait 6.1", "show"));
	}

	[Theory]
	[InlineData("press boosterUp", 13)]
	[InlineData("wait 0", 20.1)]
	public void TheSideStepComesOnceWhetherTheBoosterIsUsedOrNot(string booster, float seconds)
	{
		// The side-step message comes 13 s in with the booster held, or 20.1 s in without it, and
		// does not return within 10 s once dismissed.
		FirstPractice("wait 4.1", "click TimeOn", "stick L 0 1", "wait 12.1", "stick L 0 0", "click TimeOn", booster);
		string step = Run("wait " + seconds, "show");
		Assert.Contains("label sideStep", step);
		Assert.Contains("button TimeOn", step);
		Assert.DoesNotContain("button TimeOn", Run("click TimeOn", "release boosterUp", "wait 10", "show"));
	}

	[Fact]
	public void ReplayedFromTheInformationPageTheBackButtonShowsAtOnce()
	{
		Host.Start();
		// Guide step 2 marks the first practice as done, so the replay shows the back button at
		// once.
		PlayerPrefs.SetString("8", "2");
		Load("2_lobby");
		Run("click goInformation", "click ClickControl", "click GotoPractice");
		string hud = Run("wait 0.1", "show");
		Assert.Contains("label labelMessage: TUTORIAL", hud);
		Assert.Contains("button goInformation", hud);
	}

	[Fact]
	public void OutsidePracticeTheGuideRemovesItselfAndItsMessages()
	{
		Host.Start();
		Load("2_lobby");
		Run("click SelStage1");
		Load("5_inGame");
		string hud = Run("wait 5", "show");
		Assert.Null(Find("GuideManager"));
		Assert.DoesNotContain("textTutorial", hud);
		Assert.DoesNotContain("joystickMsg", hud);
		Assert.DoesNotContain("TimeOn", hud);
		Assert.Contains("button PauseToogle", hud);
		Assert.Contains("label labelMessage: DESTROY ALL ENEMIES", hud);
	}

	/// <summary>
	/// Splitting on the part gives one piece more than the number of occurrences.
	/// </summary>
	static int Count(string text, string part) { return text.Split(part).Length - 1; }
}
