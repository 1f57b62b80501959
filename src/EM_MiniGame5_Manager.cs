using UnityEngine;

/// <summary>
/// Event mini game 5. While it is enabled it is the mini game in play; its ad reward is one random
/// special item.
/// </summary>
public class EM_MiniGame5_Manager : MonoBehaviour {

	void OnEnable () {
		EM_GameSystem.eventMiniGameNumber = 5;
	}

	public void MiniGame5_Reward_On () {
		GameObject.Find("EM_GameManager").GetComponent<EM_GameManager>().Ads_SpecialItem_GetOneRandom();
	}
}
