/*
 * Checks the result scene (6_result) after a battle. Result seeds money, progress and difficulty,
 * loads the lobby and picks a stage. It then sets ProjectDataControl's battle totals and loads the
 * result scene. Tests then wait through the staged reveal and read labels and saved keys. They
 * cover rank and bonus rules, money after refill costs, per-stage records, progress unlocking and
 * the way back to the lobby. Label, Marks and Money are small readers over the shown text and the
 * secure money key.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ResultTests : Play
{
	/// <summary>
	/// A seeded save that has reached stage max (armor 100, doubled to 200 by the lobby), the lobby
	/// loaded and the stage picked, then the battle's totals as GameManager's SendResult leaves them.
	/// </summary>
	string Result(int max, int stage, int clear, int hp, float time, int difficulty = 1, int money = 10000)
	{
		Host.Start();
		// The last four fields 1, 2, 3 and 4 are what the kills add to: after kills 5, 6, 7 and 8
		// they read 6, 8, 10 and 12.
		SecurityPlayerPrefs.SetString("10", max + "&100&1&2&3&4", secret);
		SecurityPlayerPrefs.SetString("9", money.ToString(), secret);
		PlayerPrefs.SetString("97", difficulty.ToString());
		Load("2_lobby");
		Run("click SelStage" + stage);
		// These totals are set after the stage pick and before 6_result loads, which reads them.
		ProjectDataControl.clearStage = clear;
		ProjectDataControl.scoreSum = 7000;
		ProjectDataControl.currentHP = hp;
		ProjectDataControl.playTime = time;
		ProjectDataControl.killSumEnemyA = 5;
		ProjectDataControl.killSumEnemyB = 6;
		ProjectDataControl.killSumEnemyC = 7;
		ProjectDataControl.killSumEnemyD = 8;
		ProjectDataControl.usedWeaponBullet = 3;
		ProjectDataControl.usedWeaponMissile = 1;
		ProjectDataControl.usedWeaponBooster = 2;
		ProjectDataControl.weaponC = 2;
		ProjectDataControl.weaponD = 3;
		ProjectDataControl.weaponE = 1;
		ProjectDataControl.weaponF = 0;
		return Load("6_result");
	}

	/// <summary>
	/// Returns the rest of the line after "label name: " with any \r removed, or "" when the label
	/// is absent.
	/// </summary>
	static string Label(string shown, string name) { return Regex.Match(shown, "label " + name + ": (.*)").Groups[1].Value.TrimEnd('\r'); }
	static int Marks(string shown) { return Regex.Matches(shown, "label targetMark").Count; }
	static string Money() { return SecurityPlayerPrefs.GetString("9", secret); }

	[Fact]
	public void ClearRevealsTheResultInSteps()
	{
		// Worked case: refills 3, 1 and 2 cost 6,000, 4,000 and 2,000. The bonus is 190 × 50 × 1 =
		// 9,500. Money becomes 10,000 + 7,000 + 9,500 − 12,000 = 14,500.
		Result(3, 3, 1, 190, 128.4f);
		string shown = Run("wait 0.1", "show");
		Assert.Equal(ProjectDataControl.userName, Label(shown, "userName"));
		Assert.Equal("CLEAR", Label(shown, "labelRank"));
		Assert.Equal(@"6\n5\n7\n8", Label(shown, "resultKill"));
		Assert.Equal(@"3\n1\n2", Label(shown, "rechargeCount"));
		Assert.Equal(@"$ -6,000\n$ -4,000\n$ -2,000", Label(shown, "rechargeCost"));
		Assert.Equal("$ -12,000", Label(shown, "rechargeCostSum"));
		Assert.Equal("PLAY TIME: 02:08", Label(shown, "labelPlayTime"));
		Assert.Equal("03:00", Label(shown, "battleTime"));
		Assert.Equal(0, Marks(shown));

		// At 1.1 s the score is still counting up and has not reached 7,000.
		string counting = Label(Run("wait 1", "show"), "labelScore");
		Assert.NotEqual("$ 7,000", counting);
		Assert.Matches(@"^\$ [1-9]", counting);

		shown = Run("wait 0.6", "show");
		Assert.Equal("$ 7,000", Label(shown, "labelScore"));
		Assert.Equal("+ $ 9,500", Label(shown, "labelAddScore"));
		Assert.Equal("$ 14,500", Label(shown, "labelScoreSum"));
		Assert.Equal("CLEAR", Label(shown, "labelRank"));

		// The rank letter and its four marks replace CLEAR at about 3.15 s; goLobby appears by
		// 3.95 s.
		shown = Run("wait 1.45", "show");
		Assert.Equal("A", Label(shown, "labelRank"));
		Assert.Equal(4, Marks(shown));
		Assert.DoesNotContain("button goLobby", shown);
		Assert.Contains("button goLobby", Run("wait 0.8", "show"));
	}

	[Fact]
	public void ClearSavesTheProgressThatTheNextLobbyShows()
	{
		Result(3, 3, 1, 190, 128.4f);
		ProjectDataControl.guideMessage = 3;
		Run("wait 3.9");
		Assert.Equal("14500", Money());
		// The stage 3 record holds whole seconds 128, the rank, kills A to D, 95 and the
		// difficulty name.
		Assert.Equal("128&A&5&6&7&8&95&EASY", PlayerPrefs.GetString("13"));
		// Clearing the furthest stage moves it from 3 to 4, and each kill field adds its kills.
		Assert.Equal("4&228&6&8&10&12", SecurityPlayerPrefs.GetString("10", secret));
		Assert.Equal("2&3&1&0", SecurityPlayerPrefs.GetString("53", secret));
		Assert.Equal("3", PlayerPrefs.GetString("8"));

		string shown = Run("click goLobby", "wait 0.1", "show");
		Assert.Contains("[scene] 2_lobby", shown);
		Assert.Equal("$ 14,500", Label(shown, "textScoreSum"));
		Assert.Equal(@"8\n6\n10\n12", Label(shown, "totalDescription"));
		Assert.Contains("button SelStage4", shown);
		Assert.Contains("label guideMessage1", shown);
		Assert.Contains("CLEAR TIME: [02:08]", Label(Run("click SelStage3", "show"), "stageDescription"));
	}

	/// <summary>
	/// The bonus is hp × 50 × difficulty, e.g. 180 × 50 × 3 = 27,000. Rank goes by hp: 200 S, 190
	/// A, 180 B, 150 C, 140 D.
	/// </summary>
	[Theory]
	[InlineData(200, 1, "S", 5, "+ $ 10,000")]
	[InlineData(190, 2, "A", 4, "+ $ 19,000")]
	[InlineData(180, 3, "B", 3, "+ $ 27,000")]
	[InlineData(150, 1, "C", 2, "+ $ 7,500")]
	[InlineData(140, 2, "D", 1, "+ $ 14,000")]
	public void RankFollowsTheHpLeftAndTheBonusTheDifficulty(int hp, int difficulty, string rank, int marks, string bonus)
	{
		Result(3, 3, 1, hp, 100, difficulty);
		string shown = Run("wait 3.2", "show");
		Assert.Equal(rank, Label(shown, "labelRank"));
		Assert.Equal(marks, Marks(shown));
		Assert.Equal(bonus, Label(shown, "labelAddScore"));
		Assert.EndsWith(new[] { "EASY", "NORMAL", "HARD" }[difficulty - 1], PlayerPrefs.GetString("13"));
	}

	/// <summary>
	/// On stage 11 the bonus is 15 per second survived, half again at night: 180 × 15 = 2,700, ×
	/// 1.5 = 4,050.
	/// </summary>
	[Theory]
	[InlineData(1000, false, "S", 5, "+ $ 15,000")]
	[InlineData(800, false, "A", 4, "+ $ 12,000")]
	[InlineData(180, true, "D", 1, "+ $ 4,050")]
	public void SurvivalStageRanksByTimeSurvivedAndPaysHalfAgainAtNight(float time, bool night, string rank, int marks, string bonus)
	{
		Result(11, 11, 1, 10, time);
		ProjectDataControl.nightMode = night;
		string shown = Run("wait 0.1", "show");
		Assert.Equal("GAME OVER", Label(shown, "labelRank"));
		shown = Run("wait 3.2", "show");
		Assert.Equal(rank, Label(shown, "labelRank"));
		Assert.Equal(marks, Marks(shown));
		Assert.Equal(bonus, Label(shown, "labelAddScore"));
		// Stage 11's record lives under "21" and starts with the whole seconds.
		Assert.StartsWith((int)time + "&" + rank + "&", PlayerPrefs.GetString("21"));
	}

	[Fact]
	public void FailedStageKeepsNoScoreButPaysTheRefillsEvenBelowZero()
	{
		// A failed stage scores 0 but still pays refills: 5,000 − 12,000 = −7,000 is saved as is,
		// and progress is unchanged.
		Result(3, 3, 0, 0, 100, 1, 5000);
		string shown = Run("wait 0.1", "show");
		Assert.Equal("FAILED", Label(shown, "labelRank"));
		Assert.True(Find("soundFailed").activeSelf);
		shown = Run("wait 3.2", "show");
		Assert.Equal("FAILED", Label(shown, "labelRank"));
		Assert.Equal("$ 0", Label(shown, "labelScore"));
		Assert.Equal("$ -7,000", Label(shown, "labelScoreSum"));
		Assert.Equal(0, Marks(shown));
		Assert.Equal("-7000", Money());
		Assert.Equal("3&100&1&2&3&4", SecurityPlayerPrefs.GetString("10", secret));
		Assert.StartsWith("0&'&", PlayerPrefs.GetString("13"));
		Assert.Equal("$ -7,000", Label(Run("wait 1", "click goLobby", "wait 0.1", "show"), "textScoreSum"));
	}

	/// <summary>
	/// A stored 96 is kept, while a tie at 95 is replaced by the new record.
	/// </summary>
	[Theory]
	[InlineData(96, false)]
	[InlineData(95, true)]
	public void StageRecordIsKeptUnlessTiedOrBeaten(int stored, bool replaced)
	{
		Result(3, 2, 1, 190, 100);
		PlayerPrefs.SetString("12", "50&S&0&0&0&0&" + stored + "&HARD");
		Run("wait 1.7");
		Assert.Equal(replaced ? "100&A&5&6&7&8&95&EASY" : "50&S&0&0&0&0&" + stored + "&HARD", PlayerPrefs.GetString("12"));
	}

	/// <summary>
	/// Clearing stage 2 with 3 reached leaves 3; clearing stage 10 with 10 reached opens 11.
	/// </summary>
	[Theory]
	[InlineData(3, 2, "3")]
	[InlineData(10, 10, "11")]
	public void OnlyClearingTheFurthestStageOpensTheNext(int max, int stage, string furthest)
	{
		Result(max, stage, 1, 190, 100);
		Run("wait 1.7");
		Assert.Equal(furthest + "&200&6&8&10&12", SecurityPlayerPrefs.GetString("10", secret));
	}
}
