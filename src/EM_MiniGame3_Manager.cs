using UnityEngine;

/// <summary>
/// Event mini game 3. While it is enabled it is the mini game in play; its ad reward is one random
/// special item.
/// </summary>
public class EM_MiniGame3_Manager : MonoBehaviour {

	void OnEnable () {
		EM_GameSystem.eventMiniGameNumber = 3;
	}

	public void MiniGame3_Reward_On () {
		GameObject.Find("EM_GameManager").GetComponent<EM_GameManager>().Ads_SpecialItem_GetOneRandom();
	}
}
