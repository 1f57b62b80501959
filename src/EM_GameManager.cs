/*
 * Keeps the farm's seven special item counts and its hen levels as local copies of EM_GameSystem's
 * dash-separated strings: Start parses them in, and ChickenListDataMake and ItemListDataMake write
 * them back in the same form. Start also rebuilds one hen object per saved level and fills the
 * money, gold egg and farm level texts. Rewards and deal results become messages chosen by
 * EM_GameSystem.GameLanguage and are shown through the system text popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The farm on the main screen: the seven special items and the hens kept in EM_GameSystem's lists,
/// the quit panel, and the system text popup that tells the player what happened.
/// </summary>
public class EM_GameManager : MonoBehaviour {

	public GameObject eggMoneyQuitPanel;
	public GameObject goldEggCount_Text_GO;
	public GameObject systemTextPopUp_GO;
	public Text eggMoneyText;
	public Text farmLevelText;
	public AnimationCurve chickenEggCurve;

	int[] specialItemCount = new int[7];
	List<int> chickenLevelList = new List<int>();

	void Start () {
		string[] itemStrArr = EM_GameSystem.skillItemList.Split('-');
		for (int i = 0; i < specialItemCount.Length; i++) {
			// The string starts with "-", so entry 0 is empty and the counts sit at 1 to 7;
			// "-0-2-0-0-0-0-1" gives item 2 two and item 7 one.
			specialItemCount[i] = int.Parse(itemStrArr[i + 1]);
		}

		// The hens are rebuilt only when Load found a saved list.
		if (EM_GameSystem.isReGameDataLoad) {
			string[] chickenStrArr = EM_GameSystem.chickenList.Split('-');
			// Entry 1 is the hen count and the levels follow from entry 2: "-2-3-5" makes hens of
			// levels 3 and 5.
			int chickenCount = int.Parse(chickenStrArr[1]);
			for (int i = 0; i < chickenCount; i++) {
				ChickenMake(int.Parse(chickenStrArr[i + 2]));
			}
		}
		EM_GameSystem.GameModeChack = true;

		eggMoneyText.text = EM_GameSystem.eggMoney + "G";
		goldEggCount_Text_GO.GetComponent<Text>().text = EM_GameSystem.goldEggCount.ToString() + " GoldEgg";
		LevelCheckUpdate();
	}

	// Each hen is an object "Chicken_N" whose egg child flies from it.
	void ChickenMake (int chickenLevel) {
		chickenLevelList.Add(chickenLevel);
		// Hens are numbered from 1 in the order they are made.
		GameObject chicken = new GameObject("Chicken_" + chickenLevelList.Count);
		GameObject egg = new GameObject("ChickenEgg");
		egg.transform.SetParent(chicken.transform);
		egg.AddComponent<EM_EggMove_b2>().curve = chickenEggCurve;
	}

	public void ChickenListDataMake () {
		// The count goes first, so an empty farm writes "-0", the form Start reads.
		string chickenStr = "-" + chickenLevelList.Count;
		foreach (int chickenLevel in chickenLevelList) {
			chickenStr += "-" + chickenLevel;
		}
		EM_GameSystem.chickenList = chickenStr;
	}

	public void ItemListDataMake () {
		string itemStr = string.Empty;
		foreach (int itemCount in specialItemCount) {
			itemStr += "-" + itemCount;
		}
		EM_GameSystem.skillItemList = itemStr;
	}

	public void GameQuitPanelOn () {
		eggMoneyQuitPanel.SetActive(true);
	}

	public void Ads_SpecialItem_GetOneRandom () {
		CashItemBuyProcess(1);
	}

	public void CashItemBuyProcess (int itemCount) {
		int[] getCount = new int[specialItemCount.Length];
		for (int i = 0; i < itemCount; i++) {
			// Each item lands in a random slot from 0 to 6 (the upper bound is exclusive); three
			// items might give item 2 +2 and item 5 +1.
			getCount[Random.Range(0, getCount.Length)]++;
		}

		string popText;
		if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR) {
			popText = "특별 아이템 " + itemCount + "개 획득!";
		} else {
			popText = itemCount + " Special Item(s)!";
		}
		// Only slots that gained items get a line; with itemCount 0 the popup shows just the
		// header.
		for (int i = 0; i < getCount.Length; i++) {
			if (getCount[i] > 0) {
				specialItemCount[i] += getCount[i];
				popText += "\n" + (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR ? "아이템 " : "Item ") + (i + 1) + " +" + getCount[i];
			}
		}
		SystemTextPopUpOn(popText);
	}

	public void EggDealResultPopUp () {
		string popText;
		if (EM_GameSystem.isEggDealPulsMode) {
			if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR) {
				popText = "계란 가격 +" + EM_GameSystem.EggDealPulsValue + "G 상승!\n현재 가격 : " + EM_GameSystem.eggCurrentPrice + "G";
			} else {
				popText = "Egg price +" + EM_GameSystem.EggDealPulsValue + "G!\nEgg price: " + EM_GameSystem.eggCurrentPrice + "G";
			}
		} else {
			if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR) {
				popText = "계란 가격이 " + EM_GameSystem.eggCurrentPrice + "G로 결정되었습니다!";
			} else {
				popText = "New egg price: " + EM_GameSystem.eggCurrentPrice + "G";
			}
		}
		SystemTextPopUpOn(popText);
	}

	public void LevelCheckUpdate () {
		if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR) {
			farmLevelText.text = "농장 레벨 : " + EM_GameSystem.eggMoneyFarmLevel;
		} else {
			farmLevelText.text = "Farm Level : " + EM_GameSystem.eggMoneyFarmLevel;
		}
	}

	// The popup shows systemPopText when it is enabled, so it is enabled anew each time.
	void SystemTextPopUpOn (string popText) {
		EM_GameSystem.systemPopText = popText;
		systemTextPopUp_GO.SetActive(false);
		systemTextPopUp_GO.SetActive(true);
	}
}
