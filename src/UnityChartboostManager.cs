/*
 * Keeps a Chartboost interstitial cached, publishes its availability through
 * EM_GameSystem.ChartBoostEnable every 30 seconds, shows it on request, and grants the mini game 3
 * reward when it is closed or clicked.
 */
using UnityEngine;

using ChartboostSDK;

public class UnityChartboostManager : MonoBehaviour
{
	/// <summary>
	/// Result of the last 30-second check; read only inside Update.
	/// </summary>
	private bool hasInterstitial;
	/// <summary>
	/// Seconds since the last availability check; reset to 0 after each check.
	/// </summary>
	private float elapsedTime = 0;
	
	#region Unity lifecycle
	
	void Awake() {
		Chartboost.cacheInterstitial( CBLocation.Default );
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
	}
	
	void OnDisable() {
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
	}
	
	void Update()
	{
		// Every 30 seconds ChartBoostEnable mirrors whether a Quests interstitial is cached, and a
		// missing one is re-cached.
		elapsedTime += Time.deltaTime ;
		if (elapsedTime > 30) {
			hasInterstitial = Chartboost.hasInterstitial( CBLocation.Quests);
			if(hasInterstitial){
				EM_GameSystem.ChartBoostEnable = true;
			}
			else{
				EM_GameSystem.ChartBoostEnable = false;
				Chartboost.cacheInterstitial( CBLocation.Quests);
			}
			elapsedTime = 0;
		}
		
	}
	
	#endregion
	
	public void ChartBoostAdsShow()
	{
		// Shows from Quests, the location Update checks, so callers may read ChartBoostEnable
		// first to know one is cached.
		Chartboost.showInterstitial( CBLocation.Quests);
	}
	
	#region chartboost API
	void didCloseInterstitial( CBLocation location ) {
		// Needs an object named EM_MiniGame3_Manager in the current scene.
		GameObject.Find("EM_MiniGame3_Manager").GetComponent<EM_MiniGame3_Manager>().MiniGame3_Reward_On();
		
	}
	
	void didClickInterstitial( CBLocation location ) {
		GameObject.Find("EM_MiniGame3_Manager").GetComponent<EM_MiniGame3_Manager>().MiniGame3_Reward_On();
	}
	
	void didCompleteRewardedVideo( CBLocation location, int reward ) {
		GameObject.Find("EM_MiniGame3_Manager").GetComponent<EM_MiniGame3_Manager>().MiniGame3_Reward_On();
	}
	
	#endregion
}
