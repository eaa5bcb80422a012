/*
 * Checks the 4_intro scene: the play clock stays blank until StartEngine is clicked, then the
 * drop-ship gate clip and a filling booster gauge lead to 5_inGame. It also checks that the stage
 * picked in the lobby decides whether day or night scenery is kept.
 */
using UnityEngine;
using Xunit;

public class IntroTests : Play
{
	[Fact]
	public void TimeWaitsForTheEngineThenTheGateBoosterAndCountdownLeadToTheBattle()
	{
		Load("4_intro");
		string before = Run("wait 6", "show");
		// Carriage returns are stripped so the empty label matches the same way on either line
		// ending.
		Assert.Contains("label tempTimeLabel: \n", before.Replace("\r", ""));
		Assert.Contains("slider boosterGage: 0.00", before);
		Assert.False(Find("dropShipGate").animation.isPlaying);

		string started = Run("click StartEngine", "wait 3", "show");
		Assert.DoesNotContain("StartEngine", started);
		Assert.DoesNotContain("guideText", started);
		Assert.Contains("label tempTimeLabel: 06", started);
		Assert.Contains("slider boosterGage: 0.00", started);
		Assert.False(Find("dropShipGate").animation.isPlaying);

		// The gate clip starts between 3 and 5.5 s after the engine starts, while the gauge is
		// partly filled.
		string filling = Run("wait 2.5", "show");
		Assert.True(Find("dropShipGate").animation.IsPlaying("Take 001"));
		Assert.Contains("label boosterLabel: 74.2 %", filling);

		// The gauge reaches 100 % first; the scene change follows about 0.3 s later.
		Assert.DoesNotContain("[scene]", Run("wait 4.3"));
		Assert.Contains("label boosterLabel: 100.0 %", Run("show"));
		Assert.Contains("[scene] 5_inGame", Run("wait 0.3"));
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(4, true)]
	public void TheStageDecidesBetweenDayAndNightObjects(int stage, bool night)
	{
		Host.Start();
		// The stage is saved as the furthest one so its lobby button exists; stage 4 expects night
		// scenery and stage 1 expects day scenery.
		SecurityPlayerPrefs.SetString("10", stage + "&0&0&0&0&0", secret);
		Load("2_lobby");
		Run("click SelStage" + stage);
		Load("4_intro");
		for (int i = 1; i <= 5; i++) Assert.Equal(night, Find("dayObject" + i) == null);
		Assert.Equal(night, Find("nightObject1") != null);
	}
}
