/*
 * Battle-scene weapon tests on BattlePlay. Battle sets up a stage with optional upgrades and
 * hangar clicks, Spawn places enemies, and Run advances time. The tests read kills, ammo and score
 * from the labels or from live objects. Each test fires one weapon against spawned enemies and
 * checks its pattern, range, count and cooldown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The battle's machine gun, missiles, special weapons and air strike.</summary>
public class WeaponTests : BattlePlay
{
	[Fact]
	public void TheMachineGunKillsCountsScoresAndMarks()
	{
		Battle(1);
		Spawn("enemyB", 0, 40);
		// One kill of enemyB earns 83 points and shows a DESTROYED mark that fades within 0.5 s.
		Shows(Run("press OpenFire", "wait 0.3", "show"), "labelKillB: 1", "labelScore: 20083", "getPointScore: 83", "DestoryMark(Clone): DESTROYED");
		int left = (int)Number("labelBulletQ");
		// Ammo drops in whole threes from 1,800.
		Assert.True(left < 1800 && (1800 - left) % 3 == 0, left.ToString());
		Assert.DoesNotContain("DESTROYED", Run("wait 0.5", "show"));
		// An enemy that appears on a bullet is hit on its first frame, after its Start.
		float z = Object.FindObjectsOfType<MoveBullet>().Max(b => b.transform.position.z);
		var a = Spawn("enemyA", 0, z).GetComponent<EnemyA>();
		Run("wait 0.01");
		Assert.True(a.hp < 90);
	}

	[Fact]
	public void MissilesAlternateSidesAndCountDown()
	{
		Battle(1);
		Spawn("enemyA", 0, 40);
		Run("click FireMissileA", "click FireMissileA");
		var sides = Object.FindObjectsOfType<MissileA>().Select(m => m.transform.position.x).OrderBy(x => x);
		// The two missiles leave from x −1.5 and 1.5, and the count falls from 12 to 10.
		Assert.Equal(new[] { -1.5f, 1.5f }, sides);
		Shows(Run("wait 1", "show"), "labelMissileQ: 10", "labelKillA: 1");
	}

	[Theory]
	[InlineData("100&2400&100&12", 1)]
	[InlineData("100&2400&200&12", 2)]
	public void HigherMissilePowerBlastsWider(string upgrades, int kills)
	{
		Battle(1, upgrades);
		// The second enemy is 3.5 off in x from the first, and only missile power 200 reaches it.
		Spawn("enemyB", -1.5f, 30);
		Spawn("enemyB", 2, 30.5f);
		Assert.Contains("labelKillB: " + kills, Run("click FireMissileA", "wait 1", "show"));
	}

	[Fact]
	public void GuidedMissilesLockOnWhatIsInRange()
	{
		Battle(1);
		Assert.Contains("OUT OF RANGE", Run("click FireMissile", "wait 0.6", "show"));
		Run("wait 5");
		Spawn("enemyB", 0, 50);
		Spawn("enemyB", 10, 70);
		Spawn("enemyB", 0, 115);
		// Only the two nearer enemies are locked; the one at z 115 is not. Ammo falls from 3 to 2.
		Assert.Contains("SCANNING..", Run("click FireMissile", "wait 0.3", "show"));
		Shows(Run("wait 0.6", "show"), "LOCK ON  2", "TargetMark1: LOCK");
		Shows(Run("wait 2", "show"), "labelKillB: 2", "labelSweaponAQ: 2");
	}

	[Fact]
	public void TheLaserBurnsForItsTime()
	{
		Battle(1);
		Spawn("enemyB", 0, 30);
		// An enemy spawned 1 s in still dies, but one spawned 3.5 s in survives, so the laser ends
		// in between.
		Shows(Run("click FireLaser", "wait 1", "show"), "labelKillB: 1", "labelSweaponBQ: 2");
		Spawn("enemyB", 0, 30);
		Assert.Contains("labelKillB: 2", Run("wait 1", "show"));
		Run("wait 1.5");
		Spawn("enemyB", 0, 30);
		Assert.Contains("labelKillB: 2", Run("wait 1", "show"));
	}

	[Fact]
	public void LandminesAreThrownAndBlowUpOnEnemies()
	{
		Battle(1, null, null, "click MountA2");
		Assert.Contains("SET LANDMINES: 5", Run("click SetLandmine", "wait 1.5", "show"));
		var mines = Object.FindObjectsOfType<WeaponLandmine>();
		Assert.Equal(5, mines.Length);
		// All five mines rest at y 0. An enemy placed 10 ahead of one walks into it, using up that
		// mine.
		Assert.All(mines, m => Assert.Equal(0f, m.transform.position.y));
		Spawn("enemyB", mines[0].transform.position.x, mines[0].transform.position.z + 10);
		Assert.Contains("labelKillB: 1", Run("wait 8", "show"));
		Assert.Equal(4, Object.FindObjectsOfType<WeaponLandmine>().Length);
	}

	[Fact]
	public void TheShockFliesOutAndShocksWhatItPasses()
	{
		Battle(1, null, null, "click MountB2");
		Spawn("enemyA", 0, 40);
		Spawn("enemyA", 1, 80);
		Shows(Run("click FireWeapon", "wait 4", "show"), "labelKillA: 2", "labelSweaponBQ: 2", "button FireWeapon (disabled)");
	}

	[Fact]
	public void TheAirStrikeCostsMoneyAndBombsItsArea()
	{
		Battle(1);
		Spawn("enemyA", 0, 30);
		Spawn("enemyA", 0, 90);
		// The strike is paid at the click, leaving 18,800. The countdown steps ..2, .1, then
		// BOMBING about a second apart, and it hits the near enemy only.
		Shows(Run("click BomberOn", "show"), "labelScore: 18800", "labelMessage: ..2", "bombTargetMark: TARGET", "button BomberOn (disabled)");
		Assert.Contains("labelMessage: .1", Run("wait 1.05", "show"));
		Assert.Contains("labelMessage: BOMBING", Run("wait 1", "show"));
		string s = Run("wait 2.5", "show");
		Assert.Contains("labelKillA: 1", s);
		Assert.DoesNotContain("TARGET", s);
		// The button comes back about 17.5 s after the click.
		Assert.Contains("button BomberOn\n", Run("wait 13", "show"));
	}

	[Fact]
	public void TheAirStrikeNeedsMoreMoneyThanItCosts()
	{
		Battle(11);
		string s = "";
		// Each round clears enemies, strikes and waits out the cooldown, for up to 20 rounds,
		// until the strike is refused.
		for (int i = 0; i < 20 && !s.Contains("LACK OF MONEY"); i++)
		{
			foreach (var e in GameObject.FindGameObjectsWithTag("Enemy")) Object.Destroy(e);
			s = Run("click BomberOn", "show", "wait 17.1");
		}
		Assert.Contains("LACK OF MONEY", s);
		// The refusal comes with the score between 0 and 1,200 inclusive.
		Assert.InRange(Number("labelScore"), 0, 1200);
	}
}
