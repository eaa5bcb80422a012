/*
 * Drives the hangar scene (9_reinforce) through the title and lobby buttons and checks what it
 * shows and saves. Hangar seeds a save by a first start and writes chosen keys over it. It then
 * starts again, so the game reads those keys, and walks to the hangar. The tests cover level
 * labels, guide messages, weapon mounting, help demos, power marks and the Start button. Start may
 * play the launch and load the intro, go straight to battle, or refuse when out of fuel. Prefs
 * outlive Restart, so a later start in the same test sees what an earlier one saved.
 */
using System;
using UnityEngine;
using Xunit;

public class ReinforceTests : Play
{
	/// <summary>
	/// Keys in this list are written through SecurityPlayerPrefs with the shared secret; any other
	/// key in a Hangar pair is written as a plain PlayerPrefs string.
	/// </summary>
	static readonly string[] secured = { "5", "6", "9", "10", "53", "70", "71" };

	/// <summary>
	/// A save seeded by the title's first start, past the practice (guide step 7) unless told, with
	/// the given "key=value" saves written as the game writes them; then title, lobby, hangar.
	/// </summary>
	string Hangar(params string[] keys)
	{
		// The first start seeds a fresh save. Restart then resets the running game while the prefs
		// stay, so the writes below land on the seeded values.
		Host.Start();
		Restart();
		// With "8" at "7", the title's start goes to the lobby instead of practice. A pair for "8"
		// below overrides it, since pairs are written afterwards.
		PlayerPrefs.SetString("8", "7");
		foreach (var pair in keys)
		{
			// Each pair must contain '='; without one, kv[1] throws IndexOutOfRangeException.
			string[] kv = pair.Split('=');
			if (Array.IndexOf(secured, kv[0]) >= 0) SecurityPlayerPrefs.SetString(kv[0], kv[1], secret);
			else PlayerPrefs.SetString(kv[0], kv[1]);
		}
		// This second start is the one that reads the edited save.
		Host.Start();
		return Run("click goLobbyfromTitle", "wait 1", "click GameStart", "wait 1", "show");
	}

	/// <summary>
	/// The current local time in DateTime binary form, as text; it is written next to a zero in the
	/// fuel test, where it makes the countdown read 09:5x.
	/// </summary>
	static string Now() { return DateTime.Now.ToBinary().ToString(); }

	[Fact]
	public void HangarShowsLevelsStockGuideAndHelp()
	{
		// "8=1" puts the save on the first guide step. The hangar shows guideMessage and stores
		// "2", and the message is gone 2.5 s later.
		string shown = Hangar("8=1");
		Assert.Contains("[scene] 9_reinforce", shown);
		// A seeded save reads 50% for each suit level, gun power 50% with capacity 1800, and
		// missile power 50% with capacity 12.
		Assert.Contains("label upgradeSuit: 50%\\n50%\\n50%", shown);
		Assert.Contains("label upgradeGun: 50%\\n1800", shown);
		Assert.Contains("label upgradeMissile: 50%\\n12", shown);
		foreach (var stock in new[] { "labelMissileB: 4", "labelLaser: 3", "labelLandmine: 4", "labelElecShock: 3" })
			Assert.Contains("label " + stock, shown);
		Assert.Contains("label guideMessage:", shown);
		Assert.Equal("2", PlayerPrefs.GetString("8"));
		Assert.DoesNotContain("guideMessage", Run("wait 2.5", "show"));

		Assert.DoesNotContain("DoWeaponA1", shown);
		string help = Run("click OpenHelp", "show");
		Assert.Contains("button DoWeaponA1", help);
		Assert.Contains("label labelDiscription: ", help);
		Assert.DoesNotContain("DoWeaponA1", Run("click CloseHelp", "show"));
	}

	/// <summary>
	/// Worked case: suit 250 of 400 is 62.5% and 151 of 200 is 75.5%. Gun power 151 shows "75%" and
	/// missile 199 shows "99%" (whole percents). Capacities show as numbers until 3000 and 24,
	/// which read MAX.
	/// </summary>
	[Theory]
	[InlineData("250&151&199", "151&2999&199&23", "62.5%\\n75.5%\\n99.5%", "75%\\n2999", "99%\\n23")]
	[InlineData("400&200&200", "200&3000&200&24", "MAX\\nMAX\\nMAX", "MAX\\nMAX", "MAX\\nMAX")]
	public void LevelsReadAsPercentOrMax(string suit, string guns, string suitShown, string gunShown, string missileShown)
	{
		string shown = Hangar("70=" + suit, "71=" + guns);
		// The trailing "\n" makes the whole value match, not just a prefix of a longer one.
		Assert.Contains("label upgradeSuit: " + suitShown + "\n", shown);
		Assert.Contains("label upgradeGun: " + gunShown + "\n", shown);
		Assert.Contains("label upgradeMissile: " + missileShown + "\n", shown);
	}

	/// <summary>
	/// Stage 1 at step 1 shows the first message and moves to step 2. Stage 4 at step 4, or stage 6
	/// at step 5, shows the second message only at power 100, yet still advances the step. A step
	/// already past its stage (4 with 5), or stage 2, shows nothing and keeps the step.
	/// </summary>
	[Theory]
	[InlineData("1", "1", "100", "guideMessage:", "2")]
	[InlineData("4", "4", "100", "guideMessage2:", "5")]
	[InlineData("4", "4", "120", null, "5")]
	[InlineData("6", "5", "100", "guideMessage2:", "6")]
	[InlineData("6", "5", "120", null, "6")]
	[InlineData("4", "5", "100", null, "5")]
	[InlineData("2", "2", "100", null, "2")]
	public void EachGuideShowsOnceAtItsStageAndStep(string stage, string step, string power, string message, string saved)
	{
		// The stage is padded with five zero fields, and the same power goes into both gun and
		// missile power.
		string shown = Hangar("10=" + stage + "&0&0&0&0&0", "8=" + step, "71=" + power + "&1800&" + power + "&12");
		if (message == null) Assert.DoesNotContain("label guideMessage", shown);
		else Assert.Contains("label " + message, shown);
		Assert.Equal(saved, PlayerPrefs.GetString("8"));
	}

	[Fact]
	public void MountingShowsTheWeaponMovesTheLedAndSavesForTheNextBattle()
	{
		// "99=1" makes the later Start in this test skip the intro and load the battle.
		Hangar("99=1");
		// The 1.2 s wait lets the mount clip finish; "81" then holds the slot A choice.
		Assert.Contains("label front: LANDMINE", Run("click MountA2", "wait 1.2", "show"));
		Assert.Equal("2", PlayerPrefs.GetString("81"));
		// The extra second keeps MountB2 from landing while a clip still plays, since such clicks
		// are dropped.
		string b = Run("wait 1", "click MountB2", "wait 2.5", "show");
		Assert.Contains("label bottom: ELECTRIC SHOCK", b);
		Assert.Equal("2", PlayerPrefs.GetString("82"));
		// The LEDs land between 240 and 243 on x here. After the next start, ledA reads exactly
		// 243.
		Assert.InRange(Find("ledA").transform.localPosition.x, 240f, 243f);
		Assert.InRange(Find("ledB").transform.localPosition.x, 240f, 243f);
		Assert.True(Find("cameraMain").transform.localPosition.x > 3.9f, "slot B view");
		Run("click BaseView", "wait 1.5");
		Assert.True(Find("cameraMain").transform.localPosition.z < -9.9f, "base view");

		// A new start: the hangar on the way reads the saved mounts, and the battle arms them.
		Restart();
		Host.Start();
		string hangar = Run("click goLobbyfromTitle", "wait 1", "click GameStart", "wait 1", "show");
		Assert.Contains("label front: LANDMINE", hangar);
		Assert.Contains("label bottom: ELECTRIC SHOCK", hangar);
		Assert.Equal(243f, Find("ledA").transform.localPosition.x);
		// The mounted landmine and shock appear as SetLandmine and FireWeapon in battle. The "\n"
		// lets FireMissileA stay while the guided FireMissile must be gone.
		string battle = Run("click GameStart", "wait 0.5", "show");
		Assert.Contains("[scene] 5_inGame", battle);
		Assert.Contains("button SetLandmine", battle);
		Assert.Contains("button FireWeapon", battle);
		Assert.DoesNotContain("button FireMissile\n", battle);
		Assert.DoesNotContain("button FireLaser", battle);
	}

	[Fact]
	public void MountIsIgnoredWhileTheClipPlaysOrWhenAlreadyMounted()
	{
		Hangar();
		var vehicle = Find("vehicle").GetComponent<Animation>();
		// A1 is already mounted on a seeded save, so clicking it plays no clip.
		Run("click MountA1", "wait 0.1");
		Assert.False(vehicle.isPlaying);
		// MountA1 comes during MountA2's clip and is dropped, so "81" stays "2".
		Run("click MountA2", "click MountA1", "wait 2.5");
		Assert.Equal("2", PlayerPrefs.GetString("81"));
		// MountA1 half a second after MountB2 is also dropped while that clip plays.
		Run("click MountB2", "wait 0.5", "click MountA1", "wait 2");
		Assert.Equal("2", PlayerPrefs.GetString("81"));
		Assert.Equal("2", PlayerPrefs.GetString("82"));
		Assert.Contains("label front: LANDMINE", Run("show"));
		// B2 is mounted now, so clicking it again plays nothing.
		Run("click MountB2", "wait 0.1");
		Assert.False(vehicle.isPlaying);
	}

	[Theory]
	[InlineData("DoWeaponA1", "GUIDED MISSILE", 2f)]
	[InlineData("DoWeaponA2", "LANDMINE", 3.5f)]
	[InlineData("DoWeaponB1", "LASER", 3f)]
	[InlineData("DoWeaponB2", "ELECTRIC SHOCK", 3.5f)]
	public void DemoShowsItsDescriptionLocksTheHelpAndDestroysEveryDummy(string demo, string title, float length)
	{
		Hangar();
		UnityEngine.Random.seed = 1; // the throws are random: under seed 7 one mine of the five misses its dummy
		string started = Run("click OpenHelp", "click " + demo, "show");
		Assert.Contains("label labelDiscription: " + title + "\\n", started);
		// Splitting on "DUMMY" gives one more piece than there are matches, so this counts five
		// dummies.
		Assert.Equal(5, started.Split("DUMMY").Length - 1);
		Assert.Contains("button DoWeaponA1 (disabled)", started);
		Assert.Contains("button CloseHelp (disabled)", started);
		// For the landmine (3.5 s) the buttons are still disabled at 3.4 s and all enabled at 3.6
		// s.
		string locked = Run("wait " + (length - 0.1f), "show");
		Assert.Contains("button ResetAll (disabled)", locked);
		string after = Run("wait 0.2", "show");
		Assert.DoesNotContain("(disabled)", after);
		Assert.DoesNotContain("DUMMY", after);

		// ResetAll empties the description, parks selectLed at y -1000 and leaves no dummy.
		string reset = Run("click ResetAll", "show");
		Assert.Contains("label labelDiscription: \n", reset);
		Assert.Equal(-1000f, Find("selectLed").transform.localPosition.y);
		Assert.DoesNotContain("DUMMY", reset);
		Assert.DoesNotContain("(disabled)", reset);
	}

	[Fact]
	public void AnotherDemoBringsTheDummiesBack()
	{
		Hangar();
		// 3.6 s lets the 3.5 s shock demo end before A1 starts.
		Run("click OpenHelp", "click DoWeaponB2", "wait 3.6");
		string again = Run("click DoWeaponA1", "show");
		Assert.Equal(5, again.Split("DUMMY").Length - 1);
		Assert.DoesNotContain("DUMMY", Run("wait 2.1", "show"));
	}

	/// <summary>
	/// Marks switch on above 110: 111 shows mark 2, 161 also shows mark 3, while 110 and 100 show
	/// none.
	/// </summary>
	[Theory]
	[InlineData("110", "110", "")]
	[InlineData("111", "160", "gunMark2 missileMark2")]
	[InlineData("161", "111", "gunMark2 gunMark3 missileMark2")]
	[InlineData("100", "161", "missileMark2 missileMark3")]
	public void PowerMarksFollowGunAndMissilePower(string gun, string missile, string marks)
	{
		string shown = Hangar("71=" + gun + "&1800&" + missile + "&12");
		foreach (var mark in new[] { "gunMark2", "gunMark3", "missileMark2", "missileMark3" })
			Assert.Equal(marks.Contains(mark), shown.Contains("label " + mark + ":"));
	}

	[Fact]
	public void StartResetsTheViewPlaysTheLaunchAndLoadsTheIntro()
	{
		Hangar();
		// Waiting out the mount clip first matters: Start is ignored while a clip plays.
		Run("click MountA2", "wait 2.5");
		string start = Run("click GameStart", "show");
		Assert.True(Find("vehicle").GetComponent<Animation>().IsPlaying("open"));
		Assert.True(Find("soundObject").activeSelf);
		Assert.True(Find("aniObject2").GetComponent<TweenRotation>().enabled);
		// At 0.9 s the hangar is still loaded with the camera back at the base view; the intro
		// loads by 1.1 s.
		Assert.Contains("scene 9_reinforce", Run("wait 0.9", "show"));
		var view = Find("cameraMain").transform.localPosition;
		Assert.True(view.z < -8f, "camera back at the base view: " + view);
		Assert.Contains("[scene] 4_intro", Run("wait 0.2"));
	}

	[Fact]
	public void StartIsIgnoredWhileTheMountClipPlays()
	{
		Hangar();
		// Start lands during the mount clip, so no scene loads and the open clip never plays.
		Assert.DoesNotContain("[scene]", Run("click MountA2", "click GameStart", "wait 1.5"));
		Assert.False(Find("vehicle").GetComponent<Animation>().IsPlaying("open"));
	}

	[Fact]
	public void StartWithTheIntroOptionOnGoesStraightToBattle()
	{
		Hangar("99=1");
		Assert.Contains("[scene] 5_inGame", Run("click GameStart"));
	}

	[Fact]
	public void StartWithoutFuelBlinksLowFuelAndStays()
	{
		// Fuel "0" with the current time shows a countdown starting 09:5.
		string shown = Hangar("6=0", "5=" + Now());
		Assert.Contains("label countdownLife: 09:5", shown);
		// Samples at 0, 0.35, 0.65 and 1.25 s catch the blink; the last 2 s confirm no scene load
		// follows.
		string blink = Run("click GameStart", "show", "wait 0.35", "show", "wait 0.3", "show", "wait 0.6", "show", "wait 2");
		Assert.Equal(new[] { "LOW FUEL", "", "LOW FUEL", "" },
			Array.ConvertAll(blink.Split("label countdownLife: ")[1..], s => s.Split('\n')[0]));
		Assert.DoesNotContain("[scene]", blink);
		Assert.False(Find("vehicle").GetComponent<Animation>().IsPlaying("open"));
	}

	[Theory]
	[InlineData("0", 3.9f, "4_intro")]
	[InlineData("1", 0f, "5_inGame")]
	public void SceneManagerStartWaitsForTheIntroOrGoesToBattle(string intro, float before, string scene)
	{
		Hangar("99=" + intro);
		// Lowercase gameStart is a separate handler from the hangar's GameStart. With the intro
		// option off it waits past 3.9 s; with it on the battle loads at once.
		string early = Run("click gameStart", "wait " + before);
		Assert.Equal(before == 0, early.Contains("[scene] " + scene));
		Assert.Contains("[scene] " + scene, early + Run("wait 0.2"));
	}
}
