/*
 * Plays a round until the player is no longer live, then checks the ad reward. A finished ad shows
 * 100 points pending beside the current 0, and those points reach the prefs file only on restart.
 * A skipped ad adds nothing, and returning to the lobby saves no Point key.
 */
using System.IO;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests {

	[Fact]
	public void WatchedAdAddsHundredPointsWhenTheNextRoundStarts() {
		Driver driver = Driver.InPlay();
		driver.WaitUntil(() => !Driver.Player.IsLive, 30f);
		string shown = driver.Run("press ButtonViewAd", "show");
		Assert.Contains("button ButtonViewAd off", shown);
		Assert.Contains("text PointText: POINT : 0 + 100", shown);
		driver.Run("press ReStartButton");
		Assert.Contains("Point=100", File.ReadAllText(driver.m_prefs));
		driver.WaitUntil(() => !Driver.Player.IsLive, 30f);
		shown = driver.Run("show");
		Assert.Contains("text PointText: POINT : 100", shown);
		Assert.Contains("button ButtonViewAd\n", shown);
	}

	[Fact]
	public void WithoutAWatchedAdNoPointsAreAdded() {
		Driver driver = Driver.InPlay();
		driver.WaitUntil(() => !Driver.Player.IsLive, 30f);
		Advertisement.result = ShowResult.Skipped;
		try {
			Assert.DoesNotContain("+ 100", driver.Run("press ButtonViewAd", "show"));
		}
		finally {
			// Advertisement.result is static, so it is reset even when the assert fails.
			Advertisement.result = ShowResult.Finished;
		}
		Assert.Contains("text PointText: POINT : 0", driver.Run("press LobbyButton", "show"));
		Assert.DoesNotContain("Point=", File.ReadAllText(driver.m_prefs));
	}
}
