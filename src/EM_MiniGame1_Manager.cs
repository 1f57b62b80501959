using UnityEngine;

/// <summary>
/// Event mini game 1. While it is enabled it is the mini game in play; its ad buys a bonus egg deal.
/// </summary>
public class EM_MiniGame1_Manager : MonoBehaviour {

	public GameObject eggDealPlusPanel;

	void OnEnable () {
		EM_GameSystem.eventMiniGameNumber = 1;
	}

	public void AdsGamePlay () {
		eggDealPlusPanel.SetActive(true);
	}
}
