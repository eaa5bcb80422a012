/*
 * Drives the 3_information scene through the host with typed clicks, drags, pinches and waits,
 * then checks the printed "show" text and the transforms of scene objects. Open sets the practice
 * flag, loads the scene and caches its TutorialManager. The Zoom property and most assertions read
 * that cached manager, so every test calls Open before anything else. Pages reduces a dump to the
 * known page labels, and the tests cover tab switching, the enemy carousel, language, enemy demos,
 * the round trip to practice, vehicle clips, weapon effects and camera limits.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class InformationTests : Play
{
	/// <summary>
	/// The order matters: Pages returns matches in this array's order, so an expected list with two
	/// pages must follow it, e.g. "controlGuide screenGuide".
	/// </summary>
	static readonly string[] pages = { "vehicleGuide", "UIenemyName", "itemGuide", "controlGuide", "screenGuide", "driveGuide", "weaponGuide" };
	/// <summary>
	/// Indexed by carousel step 0 to 4; the enemy window sits at x = -40 times that step.
	/// </summary>
	static readonly string[] enemies = { "SPIDER BOMB", "CANNON DROID", "DRONE", "TURRET", "BOSS" };

	TutorialManager tutorial;
	/// <summary>
	/// Read again on each access and goes through tutorial, so it is usable only after Open has
	/// run.
	/// </summary>
	PinchZoom Zoom { get { return tutorial.cameraObject.GetComponent<PinchZoom>(); } }
	Animation Vehicle { get { return Find("playerObject").animation; } }
	/// <summary>
	/// Takes the first PlayerUiAniManager that the search returns.
	/// </summary>
	PlayerUiAniManager Ui { get { return UnityEngine.Object.FindObjectsOfType<PlayerUiAniManager>()[0]; } }

	/// <summary>Opens 3_information; fromPractice is the flag that the practice battle leaves set.</summary>
	string Open(bool fromPractice = false)
	{
		// Set before the load so that the scene's startup sees it; ComingBackFromPractice passes
		// true here.
		ProjectDataControl.practiceMode = fromPractice;
		// The load output and a first "show" are joined so callers can inspect the labels of the
		// opening page.
		string shown = Load("3_information") + Run("show");
		tutorial = UnityEngine.Object.FindObjectsOfType<TutorialManager>()[0];
		return shown;
	}

	/// <summary>
	/// Matching "label name:" with its colon keeps a longer label that starts with the same name
	/// from counting. Because the result is filtered from pages, Assert.Equal against it also
	/// proves no other page is shown.
	/// </summary>
	static string[] Pages(string shown) { return pages.Where(p => shown.Contains("label " + p + ":")).ToArray(); }

	/// <summary>
	/// Each row gives the tabs clicked, the pages expected, the local x of both selection bars and
	/// whether a sideways drag turns the model. The last row returns from weapons to driving and
	/// brings bar2 back from -234 to -446.
	/// </summary>
	[Theory]
	[InlineData("ClickEnemy ClickVehicle", "vehicleGuide", -414f, 0f, true)]
	[InlineData("ClickEnemy", "UIenemyName", -232f, 0f, false)]
	[InlineData("ClickItem", "itemGuide", -50f, 0f, false)]
	[InlineData("ClickGameview", "controlGuide screenGuide", 132f, 0f, false)]
	[InlineData("ClickControl", "driveGuide", 314f, -446f, false)]
	[InlineData("ClickControl ClickWeapon", "weaponGuide", 314f, -234f, false)]
	[InlineData("ClickControl ClickWeapon ClickDrive", "driveGuide", 314f, -446f, false)]
	public void EachTabShowsItsPageAloneMovesTheBarsAndSetsTheCamera(string clicks, string page, float bar, float bar2, bool turns)
	{
		Open();
		// Each word becomes "click X" and one "show" is appended, so shown reflects only the state
		// after the final click.
		string shown = Run(clicks.Split(' ').Select(c => "click " + c).Append("show").ToArray());
		Assert.Equal(page.Split(' '), Pages(shown));
		// Only the drive and weapon pages offer the GotoPractice button.
		Assert.Equal(page.StartsWith("drive") || page.StartsWith("weapon"), shown.Contains("button GotoPractice"));
		Assert.Equal(bar, tutorial.selectionBar.transform.localPosition.x);
		Assert.Equal(bar2, tutorial.selectionBar2.transform.localPosition.x);
		// The vehicle group drops to y 0 only on its own page, and the 3D enemy window drops to y
		// -1 only on the enemy page; both otherwise stay parked at y 10.
		Assert.Equal(page == "vehicleGuide" ? 0f : 10f, tutorial.vehicleGroup.transform.position.y);
		Assert.Equal(page == "UIenemyName" ? -1f : 10f, tutorial.windowEnemy3D.transform.position.y);
		// The drag comes after the position checks so that it cannot disturb them; only the
		// vehicle row expects a rotation.
		Run("drag 600 0");
		Assert.Equal(turns, Zoom.rotateObject2.transform.eulerAngles.y != 0f);
	}

	[Fact]
	public void ArrowsSlideThroughTheFiveEnemiesShowingEachOnceSettledAndHideAtTheEnds()
	{
		Open();
		string shown = Run("click ClickEnemy", "show");
		Assert.Contains("label UIenemyName: SPIDER BOMB", shown);
		Assert.DoesNotContain("EnemyLeft", shown);
		// Walks right to the last enemy and back to the first, so each arrow direction and both
		// ends are crossed.
		foreach (var step in new[] { 1, 2, 3, 4, 3, 2, 1, 0 })
		{
			// The current index is read back from the window's x: at x = -80 the index is 2, so
			// step 3 clicks right and step 1 clicks left.
			Run(step > tutorial.windowEnemy3D.transform.position.x / -40f ? "click EnemyRight" : "click EnemyLeft");
			// As soon as the slide starts, the name blanks to a single space.
			Assert.Equal(" ", tutorial.UIenemyName.text);
			// After one second the slide has settled and the new name is shown.
			shown = Run("wait 1", "show");
			Assert.Contains("label UIenemyName: " + enemies[step], shown);
			Assert.Equal(-40f * step, tutorial.windowEnemy3D.transform.position.x);
			// The left arrow hides at index 0 and the right arrow hides at index 4.
			Assert.Equal(step > 0, shown.Contains("button EnemyLeft"));
			Assert.Equal(step < 4, shown.Contains("button EnemyRight"));
		}
		// Leaving the tab and coming back resets the carousel to the first enemy.
		Assert.Contains("label UIenemyName: SPIDER BOMB", Run("click ClickItem", "click ClickEnemy", "show"));
	}

	[Theory]
	[InlineData("ko_KR.UTF-8", "- 파괴력: 상", "titleKorean", "titleEnglish")]
	[InlineData("en_US.UTF-8", "- DAMAGE: HIGH", "titleEnglish", "titleKorean")]
	public void DescriptionsAndTitleFollowTheSystemLanguage(string lang, string description, string title, string other)
	{
		// The previous value is restored in finally so a failing assertion cannot leave the locale
		// changed for later tests.
		string before = Environment.GetEnvironmentVariable("LANG");
		Environment.SetEnvironmentVariable("LANG", lang);
		try
		{
			string shown = Open() + Run("click ClickEnemy", "show");
			Assert.Contains("label UIenemyName: SPIDER BOMB", shown);
			Assert.Contains("label UIenemyDescription: " + description, shown);
			Assert.Contains("label " + title, shown);
			// The other language's title must not appear anywhere in the dump.
			Assert.DoesNotContain(other, shown);
		}
		finally { Environment.SetEnvironmentVariable("LANG", before); }
	}

	[Fact]
	public void EachEnemyStartsItsDemoAndTheTurretsShotsHomeOnThePlayer()
	{
		Open();
		// Clip states are captured once so their speeds can be compared after each slide.
		var demo = tutorial.enemySimpleAni.GetComponent<EnemySimpleAni>();
		var upper = tutorial.enemyAupper.animation["Take 001"];
		var turret = tutorial.enemyD.transform.FindChild("enemyD_inner").animation["Take 001"];
		// About 1.6 s into the first enemy's demo, the explosion and sad-player icons are up and
		// the normal player icon is off.
		Run("click ClickEnemy", "wait 1.6");
		Assert.True(demo.explosionIcon.activeSelf && demo.playerSadIcon.activeSelf && !demo.playerIcon.activeSelf);

		Run("click EnemyRight", "wait 1");
		// The second enemy plays its upper clip at 1.2 and moves the enemy icon to an x in (-50,
		// 0].
		Assert.Equal(1.2f, upper.speed);
		Assert.True(demo.enemyIcon.transform.localPosition.x <= 0 && demo.enemyIcon.transform.localPosition.x > -50);

		// Two more steps reach the turret at index 3: the upper clip stops, the turret clip runs
		// at 1 and its effect shows.
		Run("click EnemyRight", "wait 1", "click EnemyRight", "wait 1");
		Assert.Equal(0f, upper.speed);
		Assert.Equal(1f, turret.speed);
		Assert.True(tutorial.effectEnemyD.activeSelf);
		// A Func, so every call counts again the bullet clones currently under the demo object.
		Func<int> shots = () => demo.transform.Cast<Transform>().Count(t => t.name == "enemyDBullet(Clone)");
		// Polls in 0.02 s steps, up to 300 times (6 s), until a shot turns the player icon sad.
		for (int i = 0; i < 300 && !demo.playerSadIcon.activeSelf; i++) Run("wait 0.02");
		Assert.True(demo.playerSadIcon.activeSelf);
		Assert.True(shots() > 0);
		// The normal player icon is back 0.25 s after the hit.
		Run("wait 0.25");
		Assert.True(demo.playerIcon.activeSelf);

		// At the boss (index 4) all bullets are gone, a question mark shows, and both the enemy
		// icon and the turret effect and clip stop.
		Run("click EnemyRight", "wait 1.5");
		Assert.Equal(0, shots());
		Assert.True(demo.questionMark.activeSelf);
		Assert.False(demo.enemyIcon.activeSelf || tutorial.effectEnemyD.activeSelf);
		Assert.Equal(0f, turret.speed);

		// Leaving through the vehicle tab leaves the upper clip stopped.
		Run("click ClickVehicle");
		Assert.Equal(0f, upper.speed);
	}

	[Fact]
	public void ComingBackFromPracticeOpensTheDrivePageOnce()
	{
		// Coming back with the flag set opens only the drive page, with both bars at the drive
		// tab, and clears the flag.
		Assert.Equal(new[] { "driveGuide" }, Pages(Open(fromPractice: true)));
		Assert.Contains("button ClickWeapon", Run("show"));
		Assert.Equal(314f, tutorial.selectionBar.transform.localPosition.x);
		Assert.Equal(-446f, tutorial.selectionBar2.transform.localPosition.x);
		Assert.False(ProjectDataControl.practiceMode);

		// A second load without the flag falls back to the vehicle page, so the drive page opens
		// only once.
		Load("3_information");
		Assert.Equal(new[] { "vehicleGuide" }, Pages(Run("show")));
	}

	[Fact]
	public void GotoPracticeLoadsThePracticeBattle()
	{
		Open();
		// GotoPractice prints a 5_inGame load, not a refresh, and leaves the practice flag set for
		// that battle.
		string shown = Run("click ClickControl", "click GotoPractice");
		Assert.Contains("[scene] 5_inGame", shown);
		Assert.DoesNotContain("[scene] refresh", shown);
		Assert.True(ProjectDataControl.practiceMode);
	}

	[Fact]
	public void WalkStandSwitchesButNotWhileTheDoorIsOpenAndTheDoorButtonWaitsForTheClip()
	{
		Open();
		Assert.True(Vehicle.IsPlaying("stand"));
		Run("click PlayWalkStand");
		Assert.True(Vehicle.IsPlaying("walk"));
		Run("click PlayWalkStand");
		Assert.True(Vehicle.IsPlaying("stand"));

		// Walking, then opening the door, plays "open" forward; the door button stays disabled
		// until the clip ends, between 2.5 and 2.7 s in.
		Run("click PlayWalkStand", "click PlayDoorOpenClose");
		Assert.True(Vehicle.IsPlaying("open") && Vehicle["open"].speed == 1f);
		Assert.Contains("button PlayDoorOpenClose (disabled)", Run("wait 2.5", "show"));
		// A click on the disabled button only prints that it is disabled.
		Assert.Contains("is disabled", Run("click PlayDoorOpenClose"));
		Assert.DoesNotContain("(disabled)", Run("wait 0.2", "show"));
		// While the door is open, the walk/stand button leaves the vehicle with no clip playing.
		Run("click PlayWalkStand");
		Assert.False(Vehicle.isPlaying);

		// Closing plays "open" backwards at speed -1; once it ends, between 2.5 and 2.6 s, the
		// vehicle is back on "stand" and walking works again.
		Run("click PlayDoorOpenClose");
		Assert.True(Vehicle.IsPlaying("open") && Vehicle["open"].speed == -1f);
		Assert.Contains("(disabled)", Run("wait 2.5", "show"));
		Assert.DoesNotContain("(disabled)", Run("wait 0.1", "show"));
		Assert.True(Vehicle.IsPlaying("stand"));
		Run("click PlayWalkStand");
		Assert.True(Vehicle.IsPlaying("walk"));
	}

	[Fact]
	public void GunsFireForFourSecondsAndMissilesLaunchFromAlternateSides()
	{
		Open();
		var effects = new[] { Ui.gunL, Ui.gunR, Ui.bulletCaseL, Ui.bulletCaseR };
		Assert.DoesNotContain(effects, e => e.activeSelf);
		Run("click PlayGun");
		// The gun clip runs on layer 1, and all four muzzle and shell effects switch on together.
		Assert.True(Vehicle.IsPlaying("machineGun") && Vehicle["machineGun"].layer == 1);
		Assert.All(effects, e => Assert.True(e.activeSelf));
		// A second click 3 s in does not extend the burst: every effect is off 4 s after the first
		// click, and a later click starts a new burst.
		Run("wait 3", "click PlayGun", "wait 1");
		Assert.DoesNotContain(effects, e => e.activeSelf);
		Run("click PlayGun");
		Assert.All(effects, e => Assert.True(e.activeSelf));

		Run("click PlayMissile", "click PlayMissile", "click PlayMissile");
		// The missile clones are still at their spawn points, which the test compares with the
		// pivot positions.
		var launched = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "missile(Clone)").Select(t => t.position).ToArray();
		Vector3 left = Ui.missilePivotL.transform.position, right = Ui.missilePivotR.transform.position;
		// Three launches alternate left, right, left.
		Assert.Equal(new[] { left, right, left }, launched);
	}

	/// <summary>
	/// Each row gives a vertical drag and the camera pitch it should produce after clamping.
	/// </summary>
	[Theory]
	[InlineData(-6000f, 10.67f)]
	[InlineData(-40000f, 60f)]
	[InlineData(20000f, -13.7f)]
	public void DragTurnsTheVehicleAndTiltsTheCameraWithinItsLimits(float dy, float pitch)
	{
		Open();
		Run("drag 600 " + dy);
		// Expected yaw: 600 * 0.1 * 1280 / 1200 / 60 = 1.0667, so the angle reads 358.93.
		Assert.Equal(360f - 600 * 0.1f * 1280 / 1200 / 60, Zoom.rotateObject2.transform.eulerAngles.y, 0.01f);
		// The same scaling applied to dy gives the pitch: -6000 yields 10.67, -40000 would yield
		// 71.1 and is clamped to 60, and 20000 would yield -35.6 and is clamped to -13.7.
		Assert.Equal(pitch, Mathf.DeltaAngle(0, Zoom.rotateObject.transform.localEulerAngles.x), 0.01f);
	}

	[Fact]
	public void PinchZoomsWithinItsLimitsAndCameraModeOneResetsTheView()
	{
		Open();
		var camera = tutorial.cameraObject.camera;
		var rig = Zoom.rotateObject.transform;
		// A negative pinch at the start leaves the field of view at its widest, 18.
		Run("pinch -200");
		Assert.Equal(18f, camera.fieldOfView);
		// Pinching in narrows the view to 13 and raises the rig to y 0.24; a large pinch stops at
		// 9, with the rig at y 0.48.
		Run("pinch 600");
		Assert.Equal(13f, camera.fieldOfView, 0.01f);
		Assert.Equal(0.24f, rig.position.y, 0.001f);
		Run("pinch -600");
		Assert.True(camera.fieldOfView > 13f);
		Run("pinch 6000");
		Assert.Equal(9f, camera.fieldOfView);
		Assert.Equal(0.48f, rig.position.y, 0.001f);
		// A tilt before the page change makes the reset below observable.
		Run("drag 0 -6000");

		// Switching to the item page puts the rig back at the origin with no rotation.
		Run("click ClickItem");
		Assert.Equal(Vector3.zero, rig.position);
		Assert.Equal(Quaternion.identity, rig.rotation);
		// On the item page the same 600 pinch leaves the view at 18, where it gave 13 on the first
		// page.
		Run("pinch 600");
		Assert.Equal(18f, camera.fieldOfView);
	}
}
