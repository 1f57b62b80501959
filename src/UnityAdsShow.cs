/*
 * Shows a Unity Ads rewarded video on request and, when it plays to the end, grants the reward of
 * whichever mini game EM_GameSystem.eventMiniGameNumber points at.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsShow : MonoBehaviour
{
	void Start()
	{
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID",false );
	}
	void Update()
	{
	}

	public void ShowAd()
	{
		// With no network, or with the zone not ready, the call does nothing and no callback runs.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
		}
		else
		{
			if (Advertisement.isReady ("rewardedVideoZone")) {
				ShowOptions options = new ShowOptions();
				options.resultCallback = HandleShowResult;
				
				Advertisement.Show("rewardedVideoZone", options);
			}
		}
	}

	public void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			// Only mini games 1 and 4 are rewarded, each found by its exact object name in the
			// scene.
			if(EM_GameSystem.eventMiniGameNumber==1)
			{
				GameObject.Find("EM_MiniGame1_Manager").GetComponent<EM_MiniGame1_Manager>().AdsGamePlay();
			}
			if(EM_GameSystem.eventMiniGameNumber==4)
			{
				GameObject.Find("EM_MiniGame4_Manager").GetComponent<EM_MiniGame4_Manager>().MiniGame4_Reward_On();
			}
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
}
