/*
 * Checks the grenade and mine skills in a play round: a skill is started by tapping its button,
 * then either a floor point or the button again, and the tests read explosions, sounds, button
 * state and HP through Driver. Skill finds a skill button by its object name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkillTests {

	static UISkillButtonScript Skill(string _name) {
		return Driver.Named<UISkillButtonScript>(_name);
	}

	[Fact]
	public void GrenadeFliesToTheTappedPointAndBlowsUpTheZombiesThere() {
		Driver driver = Driver.InPlay();
		// Pick a zombie within 6 units of the centre and throw at a point on the same line, 1.3
		// times as far out.
		driver.WaitUntil(() => Driver.Standing.Any(z => z.transform.position.magnitude < 6f), 8f);
		EnemyScript zombie = Driver.Standing.First(z => z.transform.position.magnitude < 6f);
		Vector3 beyond = zombie.transform.position * 1.3f;
		driver.Tap(Skill("GrenadeButton"));
		driver.Tap(beyond);
		Assert.Equal("ShotCharging", Driver.Sound);
		Assert.Contains("button GrenadeButton off", driver.Run("show"));
		driver.WaitUntil(() => Driver.Live<GrenadeExplosionScript>().Length > 0, 1f);
		Assert.Equal("GrenadeExplosion", Driver.Sound);
		driver.Run("wait 0.02");
		// The blast deals at least 100, so a 30 HP zombie ends at -70 or below.
		Assert.True(zombie.EnemyCurrentHp <= 30 - 100);

		// The cooldown slider fills over time, and the button becomes usable again within ten
		// seconds.
		Slider coolTime = Skill("GrenadeButton").GetComponentInChildren<Slider>();
		float filled = coolTime.value;
		driver.Run("wait 1");
		Assert.True(coolTime.value > filled);
		driver.WaitUntil(() => Skill("GrenadeButton").GetComponent<Button>().interactable, 10f);
	}

	[Fact]
	public void GrenadeLeftAloneBlowsUpAfterFiveSecondsAndHurtsThePlayerByHalf() {
		Driver driver = Driver.InPlay();
		driver.Tap(Skill("GrenadeButton"));
		// For a throw right beside the player, nothing explodes before 4.8 seconds, the grenade
		// explodes by 5.3, and the blast takes the player from 100 to 50, half of 100.
		driver.Run("tap 0.5 0.5");
		driver.Run("wait 4.8");
		Assert.Empty(Driver.Live<GrenadeExplosionScript>());
		driver.WaitUntil(() => Driver.Live<GrenadeExplosionScript>().Length > 0, 0.5f);
		driver.Run("wait 0.02");
		Assert.Equal(100 - 100 / 2, Driver.Player.CurrentHp);
	}

	// The mine explosions wait in their pool from the start, so the upgrade reaches them only
	// through ExitButton's DataReset.
	[Fact]
	public void MineLaidBeforeAZombieBlowsUpWithTheUpgradedDamage() {
		Driver driver = Driver.InPlay();
		driver.Run("key Space", "press PauseButton", "press WeaponButton", "press MineUpgrade", "press ExitButton");
		driver.WaitUntil(() => Driver.Standing.Length > 0, 1f);
		EnemyScript zombie = Driver.Standing[0];
		// After a short step toward the zombie, two button taps lay exactly one mine at the
		// player's fire spawn.
		Vector3 toward = zombie.transform.position * 0.05f;
		driver.Tap(toward);
		driver.Run("wait 0.5");
		driver.Tap(Skill("MineButton"));
		driver.Tap(Skill("MineButton"));
		MineScript mine = Driver.Live<MineScript>().Single();
		Assert.InRange(Vector3.Distance(Driver.Player.m_fireSpawn.position, mine.transform.position), 0f, 0.01f);
		Assert.Contains("button MineButton off", driver.Run("show"));
		// Two more taps while the button is off add no second mine.
		driver.Tap(Skill("MineButton"));
		driver.Tap(Skill("MineButton"));
		Assert.Single(Driver.Live<MineScript>());

		driver.WaitUntil(() => Driver.Live<MineExplosionScript>().Length > 0, 12f);
		Assert.Equal("MineExplosion", Driver.Sound);
		int hp = Driver.Player.CurrentHp;
		driver.Run("wait 0.02");
		// The upgraded mine deals 60: the zombie goes from 30 to -30, and the player loses 60 / 2
		// = 30.
		Assert.Equal(30 - 60, zombie.EnemyCurrentHp);
		Assert.Equal(hp - 60 / 2, Driver.Player.CurrentHp);
		Assert.True(Skill("MineButton").GetComponent<Button>().interactable);
	}
}
