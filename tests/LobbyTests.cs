/*
 * Drives the intro and lobby through typed commands and checks the printed scene. It covers the
 * point and upgrade texts, per-level costs and the level cap, and progress and volumes kept in the
 * prefs file across a fresh Driver. It also covers reading numbers under a comma locale, a
 * singleton placed in a scene surviving a load, and Escape quitting on Android only. A new Driver
 * given an earlier one's prefs path reads back what that one saved.
 */
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LobbyTests {

	/// <summary>
	/// Gives the digits after the first "heading " in a printout, or an empty string when there is
	/// none.
	/// </summary>
	static string Heading(string _shown) {
		return Regex.Match(_shown, "heading (\\d+)").Groups[1].Value;
	}

	[Fact]
	public void StartGoesFromIntroToLobby() {
		Driver driver = new Driver();
		Assert.Contains("scene Intro\nbutton StartButton", driver.Run("show"));
		string shown = driver.Run("press StartButton", "wait 1", "show");
		Assert.Contains("scene Lobby", shown);
		Assert.Contains("text PointText: POINT : 0", shown);
		Assert.Contains("text HPLevelText: 0 -> 1 : 10 POINT", shown);
		// A later printout must give a different heading number than the one taken after the wait.
		Assert.NotEqual(Heading(shown), Heading(driver.Run("show")));
	}

	[Fact]
	public void SpaceAddsThousandPoints() {
		Assert.Contains("text PointText: POINT : 1000", Driver.InLobby().Run("key Space", "show"));
	}

	[Fact]
	public void UpgradeTakesLevelTimesTenPointsUpToTheMaximum() {
		Driver driver = Driver.InLobby();
		string shown = driver.Run("press HPUpgrade", "show");
		Assert.Contains("text UpgradeResultText: NOT ENOUGH POINT", shown);
		Assert.Contains("text HPLevelText: 0 -> 1 : 10 POINT", shown);
		Assert.DoesNotContain("UpgradeResultText", driver.Run("press DisActiveResultButton", "show"));

		shown = driver.Run("key Space", "press HPUpgrade", "show");
		Assert.Contains("text UpgradeResultText: UPGRADE", shown);
		Assert.Contains("text PointText: POINT : 990", shown);
		Assert.Contains("text HPLevelText: 1 -> 2 : 20 POINT", shown);
		shown = driver.Run("press HPUpgrade", "press HPUpgrade", "press HPUpgrade", "press HPUpgrade", "show");
		Assert.Contains("text HPLevelText: MAX LEVEL", shown);
		Assert.Contains("text PointText: POINT : 850", shown);
		shown = driver.Run("press HPUpgrade", "show");
		Assert.Contains("text UpgradeResultText: MAX LEVEL", shown);
		Assert.Contains("text PointText: POINT : 850", shown);

		shown = driver.Run("press WeaponButton", "press GrenadeUpgrade", "show");
		Assert.Contains("text GrenadeLevelText: 1 -> 2 : 20 POINT", shown);
		Assert.DoesNotContain("HPLevelText", shown);
		shown = driver.Run("press CharacterButton", "show");
		Assert.Contains("HPLevelText", shown);
		Assert.DoesNotContain("GrenadeLevelText", shown);
	}

	[Fact]
	public void EachUpgradeRaisesItsOwnLevel() {
		Driver driver = Driver.InLobby();
		// With 1000 points each upgrade costs 10. The grenade level staying at 0 shows that a
		// press raises only its own level. The speed text is printed only on the character tab,
		// hence the switch back.
		string shown = driver.Run("key Space", "press SpeedUpgrade", "press WeaponButton", "press BulletUpgrarde", "press FireRateUpgrage", "press MineUpgrade", "show");
		foreach (string level in new[] { "Bullet", "FireRate", "Mine" }) {
			Assert.Contains("text " + level + "LevelText: 1 -> 2 : 20 POINT", shown);
		}
		Assert.Contains("text GrenadeLevelText: 0 -> 1 : 10 POINT", shown);
		Assert.Contains("text SpeedLevelText: 1 -> 2 : 20 POINT", driver.Run("press CharacterButton", "show"));
	}

	[Fact]
	public void ProgressOutlivesARestartAndSetsThePlayersStats() {
		Driver driver = Driver.InLobby();
		driver.Run("key Space", "press HPUpgrade");
		string shown = Driver.InLobby(driver.m_prefs).Run("show");
		Assert.Contains("text PointText: POINT : 990", shown);
		Assert.Contains("text HPLevelText: 1 -> 2 : 20 POINT", shown);
		// One HP level gives the player HP 110 when a game starts from the saved prefs.
		Assert.Contains("HP 110", Driver.InLobby(driver.m_prefs).Run("press GameStartButton", "show"));
	}

	[Fact]
	public void TablesReadTheSameUnderACommaLocale() {
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so this checks that the loaded table values still
		// come out as 0.5 and 1.5 rather than misread.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			Driver.InLobby();
			Assert.Equal(0.5f, Singleton<DataLoadManager>.Instance.GetCharacterData(1).m_FireRate);
			Assert.Equal(1.5f, Singleton<DataLoadManager>.Instance.GetEnemyData(1).m_MoveSpeed);
		}
		finally {
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void ASingletonPlacedInASceneOutlivesTheNextLoad() {
		Application.Reset();
		// The scene builder places only an ADManager, in Intro, so getting the same instance after
		// loading Lobby shows that the singleton kept itself across the load.
		Application.sceneBuilder = _name => {
			if (_name == "Intro") {
				new GameObject("ADManager").AddComponent<ADManager>();
			}
		};
		Application.LoadLevel("Intro");
		Application.Step(0.02f);
		ADManager placed = Singleton<ADManager>.Instance;
		Application.LoadLevel("Lobby");
		Application.Step(0.02f);
		Assert.Same(placed, Singleton<ADManager>.Instance);
	}

	[Fact]
	public void SettingsSetAndKeepTheVolumes() {
		Driver driver = Driver.InLobby();
		driver.Run("press SettingButton", "slide BackgroundAudioSlider 0.3", "slide PlayAudioSlider 0.6");
		string shown = driver.Run("show");
		// The background slider sets the volume of the singleton's music source, and the play
		// slider sets PlaySound. Reopening settings from the same prefs shows both values
		// restored.
		Assert.Contains("audio (Singleton) SoundManagerScript: stopped volume 0.3", shown);
		Assert.Contains("audio PlaySound: stopped volume 0.6", shown);
		Assert.DoesNotContain("LicenseOKButton", shown);
		Assert.Contains("button LicenseOKButton", driver.Run("press LicenseButton", "show"));
		Assert.DoesNotContain("LicenseOKButton", driver.Run("press LicenseOKButton", "show"));
		Assert.DoesNotContain("BackgroundAudioSlider", driver.Run("press SettingOKButton", "show"));

		shown = Driver.InLobby(driver.m_prefs).Run("press SettingButton", "show");
		Assert.Contains("slider BackgroundAudioSlider: 0.3", shown);
		Assert.Contains("slider PlayAudioSlider: 0.6", shown);
	}

	[Fact]
	public void EscapeEndsTheGameOnAndroidOnly() {
		// The true argument makes this Driver's game an Android one. The same Escape in a default
		// Driver's lobby must leave quitRequested false.
		Driver android = new Driver(true);
		android.Run("press StartButton", "key Escape");
		Assert.True(Application.quitRequested);
		Driver.InLobby().Run("key Escape");
		Assert.False(Application.quitRequested);
	}
}
