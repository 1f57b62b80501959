/*
 * Fills the help panel's texts with English strings each time it is enabled; when the language is
 * Korean nothing is assigned, so the texts keep whatever they already hold.
 */
using UnityEngine;
using UnityEngine.UI;

public class EM_GameHelpPanelLocal : MonoBehaviour {
	
	public Text gHP_MainText;
	/// <summary>
	/// OnEnable writes indices 0 to 14, so the array must hold at least 15 assigned Text elements
	/// or indexing fails.
	/// </summary>
	public Text[] gHP_SubText = new Text[15];
	
	public void OnEnable(){
		if(EM_GameSystem.GameLanguage==EM_GameSystem.LANGUAGE.KOR){
			
		}else{
			
			gHP_MainText.text = "**Eggmoney - Tip to get Rich !? ***\n\n1.Egg = Money!!\n\n2.The eggs are sold automatically.\n\n3.Good chicken will produce a lot of eggs.\n\n4.You can raise more chicken \n   when you upgrade a farm.\n\n5.Compete and negotiate with eggs buy people.\n\n6.Ads will increase the value of eggs.\n\n7.Be careful chickens will stop producing eggs \n   When you go to sleep.";
			gHP_SubText[0].text = "Setup";
			gHP_SubText[1].text = "Help";
			gHP_SubText[2].text = "Ranking";
			gHP_SubText[3].text = "Item Shop";
			gHP_SubText[4].text = "Farm Upgrade";
			gHP_SubText[5].text = "System Text";
			gHP_SubText[6].text = "Chicken Buy";
			gHP_SubText[7].text = "Back page";
			gHP_SubText[8].text = "Next page";
			gHP_SubText[9].text = "Money";
			gHP_SubText[10].text = "Chicken Number";
			gHP_SubText[11].text = "Egg/sec";
			gHP_SubText[12].text = "Egg Price";
			gHP_SubText[13].text = "Fram Info";
			gHP_SubText[14].text = "Level";
		}
	}
	
}
