/*
 * End-to-end checks of one play round, each starting from a fresh Driver.InPlay() session and
 * steering it with text commands (show, wait, tap, press, key) or with the Driver helpers
 * WaitUntil, Fight and Tap. Assertions match substrings of the show output and read live objects,
 * the wave timer, the last sound and the saved prefs file through Driver. The tests cover the wave
 * cycle, tap movement, shooting, dying, restarting and upgrades bought while paused.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests {

	[Fact]
	public void RoundStartsAtTheCentreWithAFullBarAndACountdown() {
		Driver driver = Driver.InPlay();
		string shown = driver.Run("show");
		Assert.Contains("text WaveText: WAVE 1", shown);
		Assert.Contains("player (0.00, 0.00, 0.00) heading 0 HP 100", shown);
		Assert.Contains("slider Canvas: 1", shown);
		Assert.Contains("audio (Singleton) SoundManagerScript: Background Music volume 1", shown);
		// The 30-second wave timer is already counting down, so it reads just under 30.
		Assert.InRange(Driver.Timer, 29.5f, 30f);
		Assert.Equal(Color.white, Driver.Named<Text>("WaveTimerText").color);
		Text wave = Driver.Named<Text>("WaveText");
		// The wave banner fades: its alpha one second later must be lower than at the start.
		float alpha = wave.color.a;
		driver.Run("wait 1");
		Assert.True(wave.color.a < alpha);
	}

	[Fact]
	public void WavesSpawnUntilTheCutOffThenTheNextWaveHealsAndAddsType2() {
		Driver driver = Driver.InPlay();
		// About two seconds into the wave the first batch is 4 to 8 Zombie01 clones, and three
		// more seconds add none, so spawning has stopped for this wave.
		driver.WaitUntil(() => Driver.Timer < 27.9f, 3f);
		EnemyScript[] spawned = Driver.Live<EnemyScript>();
		Assert.InRange(spawned.Length, 4, 8);
		Assert.All(spawned, z => Assert.Equal("Zombie01(Clone)", z.gameObject.name));
		driver.Run("wait 3");
		Assert.Equal(spawned.Length, Driver.Live<EnemyScript>().Length);

		// With under 15 seconds left, the timer text turns red and its animator's TimeLess flag is
		// set.
		driver.Fight(() => Driver.Timer < 14.9f, 20f);
		Assert.Equal(Color.red, Driver.Named<Text>("WaveTimerText").color);
		Assert.True(Driver.Named<Animator>("WaveTimerText").GetBool("TimeLess"));
		driver.Fight(() => Driver.Timer < 0.1f, 20f);
		// The wave change heals 10, capped at 100: 95 HP becomes 100 and 60 becomes 70.
		int hp = Driver.Player.CurrentHp;
		driver.WaitUntil(() => Driver.Timer > 29f, 1f);
		Assert.Equal(System.Math.Min(100, hp + 10), Driver.Player.CurrentHp);
		Assert.Contains("text WaveText: WAVE 2", driver.Run("show"));
		// Two seconds into wave 2, both a Zombie02 and a full-health Zombie01 (30 HP) are present.
		driver.Run("wait 2");
		Assert.Contains(Driver.Live<EnemyScript>(), z => z.gameObject.name == "Zombie02(Clone)");
		Assert.Contains(Driver.Live<EnemyScript>(), z => z.gameObject.name == "Zombie01(Clone)" && z.EnemyCurrentHp == 30);
	}

	[Fact]
	public void FloorTapWalksThePlayerThereUnderAFadingMarker() {
		Driver driver = Driver.InPlay();
		driver.Run("tap 10 0");
		// Every touch marker sits 0.5 above the tapped floor point (10, 0), and the player turns
		// to heading 90 to face +x.
		Assert.All(Driver.Live<UITouchArrowScirpt>(), a => Assert.InRange(Vector3.Distance(new Vector3(10f, 0.5f, 0f), a.transform.position), 0f, 0.05f));
		Assert.Contains("heading 90", driver.Run("show"));
		driver.Run("wait 2");
		Assert.Empty(Driver.Live<UITouchArrowScirpt>());
		// After two seconds the marker is gone and the player is only partway, between 7.5 and
		// 9.5; a third second brings it within 0.05 of the target, with the camera following past
		// x 8.
		Assert.InRange(Driver.Player.transform.position.x, 7.5f, 9.5f);
		driver.Run("wait 1");
		Assert.InRange(Vector3.Distance(new Vector3(10f, 0f, 0f), Driver.Player.transform.position), 0f, 0.05f);
		Assert.True(Camera.main.transform.position.x > 8f);

		driver.Run("tap 12 0");
		// For a second tap 2 units ahead, the player is still short of x 12 once that marker
		// vanishes.
		driver.WaitUntil(() => Driver.Live<UITouchArrowScirpt>().Length == 0, 1f);
		Assert.InRange(Driver.Player.transform.position.x, 11.2f, 11.9f);
	}

	[Fact]
	public void TappedZombieIsShotDeadAndItsPointsCountAtPauseAndGameOver() {
		Driver driver = Driver.InPlay();
		driver.WaitUntil(() => Driver.Standing.Length > 0, 1f);
		EnemyScript zombie = Driver.Standing[0];
		// Tapping a zombie targets it, and the shot shows both a bullet and a muzzle effect.
		driver.Tap(zombie);
		Assert.True(Driver.Targeted(zombie));
		driver.WaitUntil(() => Driver.Live<bulletScript>().Length > 0, 0.5f);
		Assert.NotEmpty(Driver.Live<FireEffScript>());
		driver.WaitUntil(() => zombie.EnemyCurrentHp < 30, 3f);
		// One hit takes the zombie from 30 to 20 HP, 10 damage, tints it red and plays a hurt
		// sound.
		Assert.Equal(20, zombie.EnemyCurrentHp);
		Assert.Equal(Color.red, zombie.GetComponentInChildren<MeshRenderer>().material.color);
		Assert.Matches("ZomBie0.Hurt", Driver.Sound);
		driver.WaitUntil(() => zombie.EnemyCurrentHp <= 0, 3f);
		Assert.Matches("Zombie0.Death", Driver.Sound);
		Assert.True(zombie.GetComponent<Animator>().GetBool("Die"));
		Assert.False(Driver.Targeted(zombie));
		// About three seconds after death, the body and any bullets are gone.
		driver.Run("wait 3.1");
		Assert.DoesNotContain(zombie, Driver.Live<EnemyScript>());
		Assert.Empty(Driver.Live<bulletScript>());

		// The kill is worth one point on the pause screen, again after the player dies, and as
		// Point=1 in the prefs file.
		Assert.Contains("text PointText: POINT : 1", driver.Run("press PauseButton", "show"));
		driver.Run("press ExitButton");
		driver.WaitUntil(() => !Driver.Player.IsLive, 20f);
		Assert.Contains("text PointText: POINT : 1", driver.Run("show"));
		Assert.Contains("Point=1", File.ReadAllText(driver.m_prefs));
	}

	[Fact]
	public void ZombiesBiteThePlayerToDeathAndTheRoundStops() {
		Driver driver = Driver.InPlay();
		driver.WaitUntil(() => Driver.Player.CurrentHp < 100, 15f);
		// One short step lets the hit show as a red overlay with some alpha and a health bar below
		// full.
		driver.Run("wait 0.02");
		Assert.True(Driver.Named<Image>("Damaged").color.a > 0f);
		Assert.True(Driver.Named<Slider>("Canvas").value < 1f);
		driver.WaitUntil(() => !Driver.Player.IsLive, 15f);
		string shown = driver.Run("show");
		Assert.Contains("HP 0 dead", shown.Replace("HP -", "HP "));
		Assert.Contains("text PointText: POINT : 0", shown);
		Assert.True(Driver.Player.GetComponent<Animator>().GetBool("Die"));
		// Once the player is dead, the wave timer and the zombie count stay unchanged for three
		// seconds.
		float timer = Driver.Timer;
		int zombies = Driver.Live<EnemyScript>().Length;
		driver.Run("wait 3");
		Assert.Equal(timer, Driver.Timer);
		Assert.Equal(zombies, Driver.Live<EnemyScript>().Length);
	}

	[Fact]
	public void RestartBeginsANewRoundAndLobbyKeepsThePoints() {
		Driver driver = Driver.InPlay();
		driver.WaitUntil(() => !Driver.Player.IsLive, 30f);
		string shown = driver.Run("press ReStartButton", "show");
		Assert.Contains("text WaveText: WAVE 1", shown);
		Assert.Contains("player (0.00, 0.00, 0.00) heading 0 HP 100", shown);
		// Restart removes every zombie and the restart button, and the timer begins a fresh 30
		// seconds.
		Assert.DoesNotContain("zombie", shown);
		Assert.DoesNotContain("ReStartButton", shown);
		Assert.InRange(Driver.Timer, 29.5f, 30f);

		// After Space is pressed, the lobby reached at the end of this run shows 1000 points.
		driver.Run("key Space");
		driver.WaitUntil(() => !Driver.Player.IsLive, 30f);
		shown = driver.Run("press LobbyButton", "show");
		Assert.Contains("scene Lobby", shown);
		Assert.Contains("text PointText: POINT : 1000", shown);
	}

	[Fact]
	public void PauseStopsTimeForUpgradesAndExitAppliesThem() {
		Driver driver = Driver.InPlay();
		driver.WaitUntil(() => Driver.Standing.Length > 0, 1f);
		string shown = driver.Run("key Space", "press PauseButton", "show");
		// While paused the time scale is 0, so a tap and a second of waiting move neither the
		// player nor the zombie.
		Assert.Contains("time scale 0", shown);
		Assert.Contains("text PointText: POINT : 1000", shown);
		Vector3 zombie = Driver.Standing[0].transform.position;
		driver.Run("tap 5 0", "wait 1");
		Assert.Equal(Vector3.zero, Driver.Player.transform.position);
		Assert.Equal(zombie, Driver.Standing[0].transform.position);

		// Buying the bullet upgrade and exiting restores time and saves 1BulletLevel=1; the next
		// hit takes 30 to 18, 12 damage instead of the 10 seen without the upgrade.
		shown = driver.Run("press WeaponButton", "press BulletUpgrarde", "press ExitButton", "show");
		Assert.DoesNotContain("time scale", shown);
		Assert.DoesNotContain("BulletLevelText", shown);
		Assert.Contains("1BulletLevel=1", File.ReadAllText(driver.m_prefs));
		EnemyScript target = Driver.Standing[0];
		driver.Tap(target);
		driver.WaitUntil(() => target.EnemyCurrentHp < 30, 3f);
		Assert.Equal(18, target.EnemyCurrentHp);
	}
}
