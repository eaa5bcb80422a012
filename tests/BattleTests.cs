/*
 * Plays whole battles through the host's script commands and checks the screen text, the scene
 * objects and the static totals in ProjectDataControl. Battle must come first in every test. It
 * starts the host, writes a save with stages open up to the chosen one and any given upgrades,
 * picks that stage in the lobby, runs the hangar commands and loads 5_inGame, returning that
 * scene's first screen text. The tests then move game time with "wait", work buttons with "click",
 * "press" and "release", and read results back through Find, Count and Number. Spawn needs the
 * battle scene's GameManager, so it only works after Battle.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>5_inGame, a normal stage: the battle as the lobby and hangar start it.</summary>
public abstract class BattlePlay : Play
{
	/// <summary>A first start's save with stages up to this one open and the shop's upgrades (keys 71, 70);
	/// the lobby's pick, the hangar's commands, the battle.</summary>
	protected string Battle(int stage, string gun = null, string suit = null, params string[] hangar)
	{
		Host.Start();
		// The save goes in before any scene loads, under key 10 as the stage followed by five
		// zeros; stage 7 gives "7&0&0&0&0&0".
		SecurityPlayerPrefs.SetString("10", stage + "&0&0&0&0&0", secret);
		if (gun != null) SecurityPlayerPrefs.SetString("71", gun, secret);
		if (suit != null) SecurityPlayerPrefs.SetString("70", suit, secret);
		Load("2_lobby");
		// The button name carries the stage number, so stage 11 clicks SelStage11.
		Run("click SelStage" + stage);
		Load("9_reinforce");
		Run(hangar);
		// Joins the load output and the first "show" into one string, which the tests search with
		// Contains.
		return Load("5_inGame") + Run("show");
	}

	protected static GameObject Spawn(string prefab, float x, float z)
	{
		var gm = Find("GameManager").GetComponent<GameManager>();
		// Reads a public GameManager field by name, such as "enemyA". A name with no such field
		// makes GetField return null, and the GetValue call then throws.
		var p = (GameObject)typeof(GameManager).GetField(prefab).GetValue(gm);
		// Spawns on the ground plane (y 0) with no rotation, so callers give only x and z.
		return (GameObject)Object.Instantiate(p, new Vector3(x, 0, z), Quaternion.identity);
	}

	protected static void Shows(string screen, params string[] lines) { foreach (var l in lines) Assert.Contains(l, screen); }

	/// <summary>
	/// Matches the whole name, so spawned copies must be counted as "Name(Clone)".
	/// </summary>
	protected static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

	protected static void KillAll()
	{
		// Damage of 10000 is sent through SendMessage; the tests that call this count on it
		// destroying each enemy.
		foreach (var e in GameObject.FindGameObjectsWithTag("Enemy")) e.SendMessage("ApplyDamage", 10000);
	}

	/// <summary>
	/// Strips spaces and percent signs before parsing with the invariant culture; " 200" gives 200
	/// and "85.0 %" gives 85.
	/// </summary>
	protected static float Number(string label) { return float.Parse(Find(label).GetComponent<UILabel>().text.Trim(' ', '%'), CultureInfo.InvariantCulture); }

	/// <summary>Steers with the left stick onto the object until the player touches it.</summary>
	protected void DriveTo(GameObject target)
	{
		var player = Find("Player").transform;
		// Up to 600 steps of 0.1 s, or 60 s of game time. The loop ends early once the target
		// object is destroyed, which is how a pickup shows it was taken.
		for (int i = 0; i < 600 && target; i++)
		{
			Vector3 to = target.transform.position - player.position;
			to.y = 0;
			// The y of the cross product gives the side: with forward (0,0,1) and the target to
			// the right at (1,0,0), y is 1*1 - 0*0 = 1, so positive steers right.
			float side = Vector3.Cross(player.forward, to.normalized).y;
			// Quadruples and clamps the side; a side of 0.1 gives "0.40", and 0.5 or more gives
			// "1.00".
			string x = Mathf.Clamp(side * 4, -1, 1).ToString("0.00", CultureInfo.InvariantCulture);
			// Full throttle only when the target is within 20 degrees ahead; otherwise 0.1, so the
			// player turns almost in place.
			Run("stick L " + x + (Vector3.Angle(player.forward, to) < 20 ? " 1" : " 0.1"), "wait 0.1");
		}
		// Centres the stick so the player does not keep driving after the loop.
		Run("stick L 0 0");
	}
}

public class BattleTests : BattlePlay
{
	[Fact]
	public void StartShowsTheStageTheStocksAndTheMountedWeapons()
	{
		string s = Battle(1);
		// A trailing newline marks an enabled button, since a disabled one prints as "button Name
		// (disabled)". The HP text has a leading space, hence the two spaces after the colon.
		Shows(s, "DESTROY ALL ENEMIES", "userName: MERCENARY", "labelHP:  200", "labelScore: 20000", "labelKillA: 0", "labelBulletQ: 1800",
			"labelMissileQ: 12", "labelSweaponAQ: 4", "labelSweaponBQ: 3", "button FireMissile\n", "button FireLaser\n", "button BomberOn\n");
		Assert.DoesNotContain("SetLandmine", s);
		Assert.DoesNotContain("FireWeapon", s);
		Assert.DoesNotContain("lamp", s);
	}

	[Theory]
	[InlineData(7, "click MountA2", "CAUTION: HEAVY FOG", "SetLandmine", "FireMissile")]
	[InlineData(11, "click MountB2", "UNLIMITED BATTLE", "FireWeapon", "FireLaser")]
	public void StageMessageAndTheOtherMountOfAPair(int stage, string mount, string message, string shown, string hidden)
	{
		string s = Battle(stage, null, null, mount);
		Shows(s, "labelMessage: " + message, "button " + shown + "\n");
		Assert.DoesNotContain("button " + hidden + "\n", s);
		Run("click PauseToogle", "click QuitPopupToggle", "click ConfirmFail");
		// Integer division: 7 / 11 is 0 and 11 / 11 is 1, so quitting stage 11 is expected to
		// record clearStage 1, while stage 7 records 0.
		Assert.Equal(stage / 11, ProjectDataControl.clearStage);
	}

	[Fact]
	public void AUsedUpSpecialWeaponStaysDisabledWithItsLampIntoTheNextBattle()
	{
		Battle(1);
		// The stock counts down 3, 2, 1. After each shot the button stays disabled for at least
		// 4.9 s and is enabled again by 5.1 s.
		for (int i = 3; i > 0; i--)
		{
			Shows(Run("click FireMissile", "wait 4.9", "show"), "labelSweaponAQ: " + i, "button FireMissile (disabled)");
			Assert.Contains("button FireMissile\n", Run("wait 0.2", "show"));
		}
		// The fourth shot uses the last one, so the button stays disabled past 6 s and the lamp
		// reads EMPTY.
		Shows(Run("click FireMissile", "wait 6", "show"), "labelSweaponAQ: 0", "button FireMissile (disabled)", "lampGuided: EMPTY");
		Assert.Contains("[scene] 6_result", Run("click PauseToogle", "click QuitPopupToggle", "click ConfirmFail"));
		// The scene is loaded again without Battle, so the save is not rewritten and the empty
		// stock carries over.
		Shows(Load("5_inGame") + Run("show"), "button FireMissile (disabled)", "lampGuided: EMPTY");
	}

	[Fact]
	public void WavesSpawnTheirRowsAroundThePlayerAndTheRadarMarksThem()
	{
		Battle(1);
		// The first wave lands between 9.9 s and 10.1 s.
		Run("wait 9.9");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Run("wait 0.2");
		var first = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(new[] { "EnemyA(Clone)", "EnemyA(Clone)" }, first.Select(e => e.name));
		// Both first enemies appear 120 to 160 units from the world origin.
		Assert.All(first, e => Assert.InRange(e.transform.position.magnitude, 120, 160));
		Assert.Contains("radarMarkA(Clone): A", Run("wait 40", "show"));
		Assert.Equal(5, Count("EnemyA(Clone)"));
		Assert.Equal(2, Count("EnemyB(Clone)"));
		Run("wait 30");
		// Thirty more seconds bring no new EnemyA, so the waves of stage 1 run out.
		Assert.Equal(5, Count("EnemyA(Clone)"));
	}

	[Fact]
	public void TheEndlessStageKeepsSpawning()
	{
		Battle(11);
		// Each round clears the field and waits 40 s; new enemies must have come each time.
		for (int i = 0; i < 4; i++)
		{
			KillAll();
			Run("wait 40");
			Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy"));
		}
	}

	[Theory]
	[InlineData(6, false)]
	[InlineData(7, true)]
	public void FromStageSevenTheRadarsEmptySweepsAddEnemies(int stage, bool added)
	{
		Battle(stage);
		// Killing everything once a second for 45 s keeps the field empty.
		for (int i = 0; i < 45; i++) { Run("wait 1"); KillAll(); }
		// Only opens the quit popup, without confirming, before the counter is read.
		Run("click PauseToogle", "click QuitPopupToggle");
		Assert.Equal(added, ProjectDataControl.countAddEnemy > 0);
	}

	[Fact]
	public void EnemiesWalkRunFlyAndShoot()
	{
		Battle(1);
		var a = Spawn("enemyA", 0, 70);
		var b = Spawn("enemyB", 4, 12);
		var c = Spawn("enemyC", -20, 50);
		// Lifts C nine units so that it starts in the air; the later range check of 7 to 11 shows
		// it keeps about that height.
		c.transform.position += Vector3.up * 9;
		Run("wait 1");
		Assert.Equal(1f, c.transform.localScale.x, 3);
		int hp = (int)Number("labelHP");
		Assert.Contains("labelKillB: 0", Run("wait 6.5", "show"));
		// After 7.5 s, B, spawned close to the player, is gone without counting as a kill, while
		// HP has dropped.
		Assert.False(b);
		Assert.True(Number("labelHP") < hp);
		// A started at z 70 and must have come toward the player, but stayed beyond z 30.
		Assert.InRange(a.transform.position.z, 30, 68);
		Assert.InRange(c.transform.position.y, 7, 11);
		Assert.True(Count("EnemyAmissile(Clone)") + Count("enemyMissileExplosion(Clone)") > 0);
		Assert.True(Count("EnemyCbullet(Clone)") > 0);
	}

	[Fact]
	public void TheTurretOpensThenFiresHomingMissilesThatTheGunShootsDown()
	{
		Battle(1);
		Spawn("enemyD", 0, 35);
		// No turret missile in the first 4.9 s, and at least one by 5.3 s.
		Run("wait 4.9");
		Assert.Equal(0, Count("EnemyDMissile(Clone)"));
		Run("wait 0.4");
		Assert.True(Count("EnemyDMissile(Clone)") > 0);
		// OpenFire is pressed and not released here, so the gun keeps firing through the following
		// waits.
		Run("press OpenFire", "wait 1");
		Assert.True(Count("enemyDMissileShotDown(Clone)") > 0);
		Assert.Contains("labelKillD: 1", Run("wait 1", "show"));
	}

	[Fact]
	public void TheBossFiresLasersOnceItCanBeHitAndItsDeathClearsTheStage()
	{
		Assert.Contains("button BomberOn (disabled)", Battle(10, "2000&2400&100&12", "2000&100&100"));
		var boss = Find("EnemyBoss(Clone)");
		Assert.Contains("markBoss: BOSS", Run("wait 39", "show"));
		// The boss has no lasers and no collider at 39 s. Both appear by 49 s, and only then can
		// it be hit.
		Assert.Equal(0, Count("laser"));
		Assert.Null(boss.GetComponent<SphereCollider>());
		Run("wait 10");
		Assert.NotNull(boss.GetComponent<SphereCollider>());
		Assert.True(Count("laser") + Count("bossLaserHit(Clone)") > 0);
		Run("press OpenFire", "wait 1", "release OpenFire");
		Assert.True(Number("labelScore") > 3000000);
		float score = Number("labelScore");
		boss.SendMessage("ApplyDamage", 100);
		// 100 damage to the boss adds between 23 and 33 points.
		Assert.InRange(Number("labelScore") - score, 23, 33);
		Assert.Equal(0, Count("EnemyB(Clone)"));
		Assert.Contains("MISSION COMPLETE", Run("wait 14", "show"));
		// The result scene loads 14 to 18.5 s after the killing hit.
		Assert.Contains("[scene] 6_result", Run("wait 4.5"));
		Assert.Equal(1, ProjectDataControl.clearStage);
	}

	[Fact]
	public void DrivingBoostingAndDodgingCostFuel()
	{
		Battle(1);
		var player = Find("Player").transform;
		Run("stick L 0 1", "wait 2");
		// Two seconds with the stick forward move the player past z 5.
		Assert.True(player.position.z > 5 && Number("PlayerSpeed") > 0);
		Assert.NotEqual(0f, Find("speedGageNeedle").transform.eulerAngles.z);
		Run("stick L 1 0", "wait 1", "stick L 0 0");
		// One second of full right stick turns the heading to between 15 and 60 degrees.
		Assert.InRange(player.eulerAngles.y, 15, 60);
		Run("press boosterUp", "wait 5");
		// Five seconds of boost bring fuel from its start down to about 85. Five seconds off bring
		// it back to about 90.
		Assert.InRange(Number("boosterLabel"), 84, 86);
		Run("release boosterUp", "wait 5");
		Assert.InRange(Number("boosterLabel"), 89, 91);
		string s = Run("click AvoidL", "show");
		// A dodge takes about 12 off the fuel: from about 90 to about 78.
		Assert.InRange(Number("boosterLabel"), 77, 79);
		Shows(s, "button AvoidL (disabled)", "lampL: BOOST L");
		// The dodge button comes back within 1.1 s.
		Assert.Contains("button AvoidL\n", Run("wait 1.1", "show"));
		float heading = player.eulerAngles.y;
		Assert.Contains("button TurnBack (disabled)", Run("click TurnBack", "show"));
		Run("wait 1.6");
		// DeltaAngle handles the wrap, so 350 to 170 gives -180, and its absolute value is 180.
		// The check is to zero decimal places.
		Assert.Equal(180, Mathf.Abs(Mathf.DeltaAngle(heading, player.eulerAngles.y)), 0);
		Assert.InRange(Number("boosterLabel"), 59, 62);
	}

	[Fact]
	public void LowFuelLightsTheLampAndRefusesDodges()
	{
		Battle(1);
		// Twenty-six seconds of boost do not yet light the low fuel lamp; six more do.
		Assert.DoesNotContain("LOW FUEL", Run("press boosterUp", "wait 26", "show"));
		// With low fuel, the dodge and turn-back clicks give the warning text and disable neither
		// button.
		string s = Run("wait 6", "show", "click AvoidR", "click TurnBack", "show");
		Shows(s, "lampEmptyBooster: LOW FUEL", "LOW ON BOOSTER FUEL");
		Assert.DoesNotContain("(disabled)", s);
	}

	[Fact]
	public void HitsLowerHpUntilDeathThenTheResultShowsThePlayTime()
	{
		Battle(1);
		Spawn("enemyA", 0, 3);
		string s = Run("wait 0.3", "show");
		// An EnemyA spawned 3 units away hits within 0.3 s. HP goes from 200 to 150, and the gauge
		// shows 150 / 200 = 0.75.
		Shows(s, "[vibrate]", "labelMessage: WARNING", "labelHP:  150", "effectHit: HIT", "slider gageHp: 0.75");
		Assert.Equal(0.175f, Find("dustObject").renderer.material.color.a, 3);
		Assert.DoesNotContain("DANGER", s);
		// The hit effect is gone a second after the hit.
		Assert.DoesNotContain("effectHit", Run("wait 0.7", "show"));
		Spawn("enemyA", 0, 3);
		Run("wait 1");
		Spawn("enemyA", 0, 3);
		// DANGER shows only after the third spawned enemy, not after the first.
		Assert.Contains("alertScreen: DANGER", Run("wait 1", "show"));
		Spawn("enemyA", 0, 3);
		Run("wait 0.6");
		Assert.True(Find("playerBody").animation.IsPlaying("player_death"));
		// Only the "00:0" prefix is checked, so any play time under ten seconds passes.
		Shows(Run("wait 1.5", "show"), "labelHP:  0", "resultTime: PLAY TIME: 00:0");
		Assert.Contains("[scene] 6_result", Run("click ConfirmFail"));
		Assert.Equal(0, ProjectDataControl.clearStage);
	}

	[Fact]
	public void NoVibrationWhenTheOptionIsOff()
	{
		Battle(1);
		// The option is set after the battle has started, and it still stops the vibration on the
		// next hit.
		ProjectDataControl.optionVibration = 0;
		Spawn("enemyA", 0, 3);
		Assert.DoesNotContain("[vibrate]", Run("wait 1"));
	}

	[Fact]
	public void LowStocksBringSupplyDropsThatRefillWhenDrivenInto()
	{
		Battle(1, "100&30&100&2");
		// One second of fire empties the gun, with its button disabled and its lamp reading EMPTY.
		Shows(Run("press OpenFire", "wait 1", "release OpenFire", "show"), "labelBulletQ: 0", "button OpenFire (disabled)", "lampGun: EMPTY");
		Run("wait 11.5");
		// By 12.5 s, two drops are falling on parachutes, one for each low stock.
		Assert.Equal(2, Count("ReloadParachute(Clone)"));
		Assert.Contains("radarMarkItem(Clone): ITEM", Run("show"));
		Shows(Run("wait 7", "show"), "IconBullet: BULLET", "IconMissile: MISSILE");
		Assert.Equal(2, Count("radarMarkItem(Clone)"));
		DriveTo(Find("ReloadBullet(Clone)"));
		Shows(Run("show"), "labelMessage: GOT BULLET: 30", "labelBulletQ: 30", "button OpenFire\n");
		DriveTo(Find("ReloadMissile(Clone)"));
		Assert.Contains("labelMessage: GOT MISSILE: 2", Run("show"));
		// Burns fuel for 30 s, then waits 8 s so that a booster drop lands before the drive.
		Run("press boosterUp", "wait 30", "release boosterUp", "wait 8");
		DriveTo(Find("RechargeBooster(Clone)"));
		Shows(Run("show"), "labelMessage: GOT BOOSTER: 100%", "boosterLabel: 100.0 %");
	}

	[Fact]
	public void APickupGoesWhenAnEnemyTouchesItOrItsTimeIsUp()
	{
		Battle(1, "100&30&100&12");
		Run("wait 18");
		var pickup = Find("ReloadBullet(Clone)");
		// A point 10% farther from the origin than the pickup, plus 3 more units in the same
		// direction, so B starts just behind it. A pickup at (50, 0, 0) gives (58, 0, 0), and only
		// x and z are used.
		Vector3 behind = pickup.transform.position * 1.1f + pickup.transform.position.normalized * 3;
		Spawn("enemyB", behind.x, behind.z);
		string s = Run("wait 4", "show");
		// B took the pickup and was counted as killed, with no shot fired by the player.
		Assert.False(pickup);
		Assert.Contains("labelKillB: 1", s);
		Assert.DoesNotContain("IconBullet", s);
		while (!(pickup = Find("ReloadBullet(Clone)"))) Run("wait 0.5");
		// The new pickup is still there 58 s after it was found and gone 1.1 s later.
		Assert.Contains("IconBullet", Run("wait 58", "show"));
		Run("wait 1.1");
		Assert.False(pickup);
	}

	[Fact]
	public void PauseFreezesEverythingAndQuitKeepsTheResultSoFar()
	{
		Battle(1);
		// After 2 s of play and 15 s of pause, the play time still reads 00:02 and the 10 s wave
		// has not come.
		string s = Run("wait 2", "click PauseToogle", "wait 15", "show");
		Shows(s, "pauseTitle: PAUSE", "labelPlayTime: 00:02");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		// Another 8.5 s of play makes 10.5 s in all, past the first wave's time, so its two EnemyA
		// are there.
		s = Run("click PauseToogle", "wait 8.5", "show");
		Assert.DoesNotContain("PAUSE", s);
		Assert.Equal(2, Count("EnemyA(Clone)"));
		Assert.Contains("QUIT THIS BATTLE?", Run("click PauseToogle", "click QuitPopupToggle", "show"));
		Assert.InRange(ProjectDataControl.playTime, 10, 11);
		// A second click of QuitPopupToggle closes the popup; a third opens it again for
		// ConfirmFail.
		Assert.DoesNotContain("QUIT", Run("click QuitPopupToggle", "show"));
		Assert.Contains("[scene] 6_result", Run("click QuitPopupToggle", "click ConfirmFail"));
		Assert.Equal(0, ProjectDataControl.clearStage);
	}

	[Fact]
	public void TheStageClearsOnceTheLastWaveIsGone()
	{
		Battle(1);
		string s = "";
		// Up to 40 rounds of 2 s, killing every enemy each round, until MISSION COMPLETE shows.
		for (int i = 0; i < 40 && !s.Contains("MISSION COMPLETE"); i++)
		{
			s = Run("wait 2", "show");
			// && binds tighter than ||, so in the first 13 rounds (26 s) neither the popup nor
			// COMPLETE may show.
			Assert.True(i > 12 || !s.Contains("popupMain") && !s.Contains("COMPLETE"));
			KillAll();
		}
		Assert.Contains("[scene] 6_result", Run("wait 4.4"));
		Assert.Equal(1, ProjectDataControl.clearStage);
		Assert.Equal(5, ProjectDataControl.killSumEnemyA);
		Assert.Equal(2, ProjectDataControl.killSumEnemyB);
		// The score total comes from the five EnemyA and two EnemyB kills of the stage.
		Assert.Equal(27666, ProjectDataControl.scoreSum);
	}

	[Theory]
	[InlineData(1, 105, "nightObject")]
	[InlineData(4, 65, "dayObject")]
	[InlineData(7, 45, "skyObject")]
	public void TheStageSetsItsDayNightOrFog(int stage, float fogEnd, string removed)
	{
		Battle(stage);
		// Each stage sets its own fog end distance and removes one of the sky objects.
		Assert.Equal(fogEnd, RenderSettings.fogEndDistance);
		Assert.Null(Find(removed));
	}

	[Fact]
	public void TheHudFollowsThePlayerAndTheGroundStaysUnderIt()
	{
		Host.Start();
		Run("click goLobbyfromTitle");
		// Battle starts the host again after the title's lobby button has been clicked.
		Battle(1);
		Assert.Contains("advWeaponMsg", Run("wait 2.1", "show"));
		float aim = Find("GunAim").transform.localPosition.y;
		Run("stick R 0 1", "press OpenFire", "wait 1", "release OpenFire", "stick R 0 0");
		// One second of upward right stick while firing raises the aim by more than 10.
		Assert.True(Find("GunAim").transform.localPosition.y > aim + 10);
		// A frame standing at the top end stays there, frame after frame.
		Assert.Equal(100f, Find("frameB").transform.position.y);
		Run("wait 0.02");
		Assert.Equal(100f, Find("frameB").transform.position.y);
		Assert.DoesNotContain("advWeaponMsg", Run("stick L 0.1 1", "wait 25", "show"));
		var p = Find("Player").transform;
		// Compared as exact text with the default float ToString of the heading.
		Assert.Equal(p.eulerAngles.y.ToString(), Find("degreeCompass").GetComponent<UILabel>().text);
		// The radar rotates with the heading, checked to one decimal place.
		Assert.Equal(p.eulerAngles.y, Find("radarMarks").transform.localEulerAngles.z, 1);
		// Nine ground pieces, groundTile0 to groundTile7 plus ground, each taken as a 150 by 150
		// square from its position towards +x and +z.
		var tiles = Enumerable.Range(0, 8).Select(i => "groundTile" + i).Append("ground").Select(n => Find(n).transform.position).ToArray();
		// Single requires exactly one piece to cover the player's x and z.
		var under = tiles.Single(t => p.position.x >= t.x && p.position.x <= t.x + 150 && p.position.z >= t.z && p.position.z <= t.z + 150);
		Assert.True(p.position.magnitude > 90);
		Assert.Equal(3, tiles.Count(t => t.z > under.z));
		// Three pieces with greater z and three with smaller x mean the piece under the player is
		// in the middle row and the middle column.
		Assert.Equal(3, tiles.Count(t => t.x < under.x));
		Run("click TimeScaleUp");
		// With the default user name, TimeScaleUp leaves the time scale at 1. Once the name is
		// "tester01", it sets 1.5.
		Assert.Equal(1f, Time.timeScale);
		ProjectDataControl.userName = "tester01";
		Run("click TimeScaleUp");
		Assert.Equal(1.5f, Time.timeScale);
	}
}
