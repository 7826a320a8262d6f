/*
 * Walks through the tutorial from the lobby: the hint text changes on a timer and then waits for a
 * tap to move, one zombie and later three must be fought, and a closing message follows. After
 * that, two grenades thrown at the player's own spot end the run with 0 points shown in the lobby.
 */
using UnityEngine.UI;
using Xunit;

public class TutorialTests {

	[Fact]
	public void TutorialTeachesMovingShootingAndSkillsThenTheResultLeadsToTheLobby() {
		Driver driver = Driver.InLobby();
		driver.Run("press TutorialButton", "wait 0.1");
		Text text = Driver.Named<Text>("Text");
		string welcome = text.text;
		driver.Run("wait 5");
		string moveHint = text.text;
		Assert.NotEqual(welcome, moveHint);
		// The move hint stays unchanged until the player taps to move.
		driver.Run("wait 10");
		Assert.Equal(moveHint, text.text);

		driver.Run("tap 2 2", "wait 16.1");
		Assert.NotEqual(moveHint, text.text);
		Assert.Equal("TutorialZombie(Clone)", Driver.Standing[0].gameObject.name);
		Assert.Single(Driver.Standing);
		driver.Run("wait 3");
		Assert.False(text.gameObject.activeInHierarchy);
		driver.Fight(() => text.gameObject.activeInHierarchy, 60f);

		driver.WaitUntil(() => Driver.Standing.Length == 3, 30f);
		driver.Run("wait 3.1");
		Assert.False(text.gameObject.activeInHierarchy);
		driver.Fight(() => text.gameObject.activeInHierarchy, 90f);
		driver.Run("wait 8.1");
		string goodbye = text.text;
		driver.Run("wait 5");
		Assert.False(text.gameObject.activeInHierarchy);
		Assert.StartsWith("튜토리얼을 마치겠습니다", goodbye);

		// Each grenade takes half of 100, so two throws bring the player to 0.
		for (int grenade = 0; grenade < 2; grenade++) {
			driver.WaitUntil(() => Driver.Named<Button>("GrenadeButton").interactable, 10f);
			driver.Tap(Driver.Named<UISkillButtonScript>("GrenadeButton"));
			driver.Tap(Driver.Player);
		}
		driver.WaitUntil(() => !Driver.Player.IsLive, 6f);
		Assert.Contains("text PointText: POINT : 0", driver.Run("press LobbyButton", "show"));
	}
}
