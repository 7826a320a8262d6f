/*
 * Wraps Unity Ads as a singleton. Init starts the ads service, and ShowRewardedAd plays the
 * "rewardedVideo" placement when it is ready and sends the outcome to HandleShowResult. Only a
 * fully watched ad changes game state: it marks the point manager's ad flag and then calls its
 * GameOver.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ADManager : Singleton<ADManager> {

	/// <summary>
	/// Protected, so code outside the class hierarchy cannot construct it with new.
	/// </summary>
	protected ADManager(){ }

	public void Init()
	{
		Advertisement.Initialize("YOUR_GAME_ID", false);
	}

	public void ShowRewardedAd()
	{
		// If the placement is not ready, the call does nothing and no callback ever fires.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");
				// The flag is set before GameOver so that GameOver already sees the ad as watched.
				Singleton<PointManagerScript>.Instance.IsADWatched = true;

				Singleton<PointManagerScript>.Instance.GameOver();
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				break;
		}
	}
}
