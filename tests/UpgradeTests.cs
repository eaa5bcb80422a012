/*
 * Checks the upgrade shop (10_upgradeBaseWeapon), reached through the lobby so the save is loaded.
 * Suit steps (armor, speed, booster) are staged and paid at once. Sub undoes them, and a weapon
 * click or ResetData drops them. PlayerPopup and Confirmupgrade save them. A weapon upgrade opens
 * a popup, which confirms or cancels, and the cost and level apply only as the popup closes.
 * Secure reads and writes the protected keys.
 */
using System;
using UnityEngine;
using Xunit;

public class UpgradeTests : Play
{
	/// <summary>Through the lobby, which loads the save, into the upgrade shop.</summary>
	string Shop(Action save = null)
	{
		// The optional action goes to LobbyTests.ToLobby to edit the save on the way in.
		LobbyTests.ToLobby(Run, save);
		Load("10_upgradeBaseWeapon");
		return Run("wait 0.1", "show");
	}

	[Fact]
	public void SuitStepsArePaidAtOnceAndSavedOnConfirm()
	{
		var shown = Shop();
		Assert.Contains("label scoreTotal: $ 10,000", shown);
		Assert.Contains("label valueArmor: 50%", shown);
		Assert.Contains("label valueSpeed: 50%", shown);
		// Net one step each of armor, speed and booster at 2,000 apiece: 10,000 − 6,000 = 4,000,
		// each level 50% → 52.5%.
		shown = Run("click AddArmor", "click AddArmor", "click AddSpeed", "click AddBooster", "click SubArmor", "show");
		Assert.Contains("label scoreTotal: $ 4,000", shown);
		Assert.Contains("label labelCost: $ - 6,000", shown);
		Assert.Contains("label valueArmor: 52.5%", shown);
		Assert.Contains("label valueSpeed: 52.5%", shown);
		Assert.Contains("label valueBooster: 52.5%", shown);
		Assert.Contains("COST : $ -6,000", Run("click PlayerPopup", "wait 1.6", "show"));
		Run("click Confirmupgrade", "wait 1.6");
		// Armor 200 + 10 is 210 of 400, and speed and booster 100 + 5 are 105 of 200, all 52.5%.
		Assert.Equal("210&105&105", Secure("70"));
		Assert.Equal("4000", Secure("9"));
		Assert.Contains("label upgradeSuit: 52.5%\\n52.5%\\n52.5%", Run("click goReinforce", "wait 0.5", "show"));
		Restart();
		Assert.Contains("label textScoreSum: $ 4,000", LobbyTests.ToLobby(Run) + Run("show"));
	}

	[Fact]
	public void SubUndoesOnlyStagedSteps()
	{
		Shop();
		// Sub with nothing staged has no effect, and the second SubSpeed finds nothing left to
		// undo.
		var shown = Run("click SubArmor", "click AddSpeed", "click SubSpeed", "click SubSpeed", "show");
		Assert.Contains("label scoreTotal: $ 10,000", shown);
		Assert.Contains("label valueArmor: 50%", shown);
		Assert.Contains("label valueSpeed: 50%", shown);
		Assert.DoesNotContain("popupMessage", Run("click PlayerPopup", "wait 1.6", "show"));
	}

	/// <summary>
	/// A suit step goes through when money equals its 2,000 cost. A weapon upgrade needs more than
	/// its cost: 2,000 is refused and 2,001 accepted.
	/// </summary>
	[Theory]
	[InlineData("AddArmor", 2000, true)]
	[InlineData("AddBooster", 1999, false)]
	[InlineData("upgradeGunPower", 2000, false)]
	[InlineData("upgradeMissCapa", 2001, true)]
	public void SuitNeedsTheCostAndWeaponsMoreThanIt(string handler, int money, bool accepted)
	{
		Shop(() => Secure("9", money.ToString()));
		// A refused purchase blanks the scoreTotal label within 0.3 s.
		Assert.Equal(!accepted, Run("click " + handler, "wait 0.3", "show").Contains("label scoreTotal: \n"));
		var shown = Run("wait 1.6", "show");
		Assert.Equal(accepted && handler == "AddArmor", shown.Contains("label scoreTotal: $ 0"));
		Assert.Equal(accepted && handler != "AddArmor", shown.Contains("button Confirmupgrade"));
	}

	[Fact]
	public void WeaponUpgradeAppliesAfterThePopupClosesAndIsSaved()
	{
		Shop();
		// One gun power step goes from 100 to 150, shown as 50% → 75%, for 2,000.
		Assert.Contains("label popupMessage: GUN POWER\\n50% -> [00ff00]75%[-]\\n[ff0000]COST : $ -2,000", Run("click upgradeGunPower", "wait 1.6", "show"));
		// The popup is closing but money is not yet taken; it drops to 8,000 after 1.6 s.
		var closing = Run("click Confirmupgrade", "show");
		Assert.DoesNotContain("Confirmupgrade", closing);
		Assert.Contains("label scoreTotal: $ 10,000", closing);
		var shown = Run("wait 1.6", "show");
		Assert.Contains("label scoreTotal: $ 8,000", shown);
		Assert.Contains("slider gageGunPower: 0.75", shown);
		Assert.Equal("150&1800&100&12", Secure("71"));
		Assert.Equal("8000", Secure("9"));
	}

	[Theory]
	[InlineData("upgradeGunCapa", "100&2400&100&12", "label labelGunCapacity: MAX 3000", "100&3000&100&12")]
	[InlineData("upgradeMissCapa", "100&1800&100&18", "label labelMissileCapacity: MAX 24", "100&1800&100&24")]
	public void CapacityAtItsTopReadsMaxAndTakesNoMore(string handler, string weapons, string max, string saved)
	{
		// 2,400 + 600 reaches 3,000, and 18 + 6 reaches 24. At the top, a further click opens no
		// popup.
		Shop(() => Secure("71", weapons));
		Assert.Contains(max, Run("click " + handler, "wait 1.6", "click Confirmupgrade", "wait 1.6", "show"));
		Assert.Equal(saved, Secure("71"));
		Assert.DoesNotContain("popupMessage", Run("click " + handler, "wait 1.6", "show"));
	}

	[Fact]
	public void NoCancelsTheUpgrade()
	{
		Shop();
		var shown = Run("click upgradeMissPower", "wait 1.6", "click PopupAniClose", "wait 1.6", "show");
		Assert.DoesNotContain("popupMessage", shown);
		Assert.Contains("label scoreTotal: $ 10,000", shown);
		Assert.Contains("slider gageMissilePower: 0.50", shown);
		Assert.Equal("100&1800&100&12", Secure("71"));
		// Two quick clicks and one close still leave no popup open.
		Assert.DoesNotContain("popupMessage", Run("click upgradeMissPower", "click upgradeMissPower", "wait 1.6", "click PopupAniClose", "wait 1.6", "show"));
	}

	[Theory]
	[InlineData("ResetData")]
	[InlineData("upgradeGunPower")]
	public void ResetDropsStagedSuitSteps(string handler)
	{
		Shop();
		// A weapon upgrade click drops staged suit steps just as ResetData does.
		var shown = Run("click AddArmor", "click AddSpeed", "click " + handler, "show");
		Assert.Contains("label scoreTotal: $ 10,000", shown);
		Assert.Contains("label valueArmor: 50%", shown);
		Assert.Contains("label labelCost: $ - 0", shown);
	}
}
