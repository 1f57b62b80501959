/*
 * Drives a coupon entry panel: keypad buttons append characters to a code, a delete button clears
 * it, and a use button sends the code to UnityParseManager for checking. OnEnable resets the code
 * and its counter and fills the labels in Korean or English. Once a check is requested, a
 * coroutine locks the three buttons and shows loading text for six seconds. It then reads
 * EM_GameSystem.couponLoadStatus and couponItemCount, and either grants items through
 * EM_GameManager or shows the reason for failure. The input, delete and use handlers share the
 * code string and the input counter.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EM_EventCouponPanel : MonoBehaviour {
	
	public Text eCP_Main_Text;
	public Text eCP_Sub_Text;
	public Text eCP_InputText;
	public Text eCP_DelButtonText;
	public Text eCP_InputButtonText;
	public Text eCP_ExitButtonText;
	
	string inputCouponCode;
	/// <summary>
	/// Counts InputCouponNumber calls since the last reset, not the length of the code, so any
	/// string passed in adds exactly one.
	/// </summary>
	int MaxinputNum;
	public GameObject eM_ParseManger_GO;
	public GameObject eM_GameManager_GO;
	
	public Button eCP_DelButton;
	public Button eCP_InputButton;
	public Button eCP_ExitButton;
	
	public void OnEnable(){
		inputCouponCode = string.Empty;
		MaxinputNum = 0;
		if(EM_GameSystem.GameLanguage==EM_GameSystem.LANGUAGE.KOR){
			eCP_Main_Text.text = "게임 쿠폰 번호를 입력하세요!";
			eCP_Sub_Text.text = string.Empty;
			eCP_InputText.text = "쿠폰번호";
			eCP_DelButtonText.text = "지우기";
			eCP_InputButtonText.text = "쿠폰사용";
			eCP_ExitButtonText.text = "나가기";
		}else{
			eCP_Main_Text.text = "Please enter game coupon code!";
			eCP_Sub_Text.text = string.Empty;
			eCP_InputText.text = "Coupon number";
			eCP_DelButtonText.text = "Del";
			eCP_InputButtonText.text = "Coupon Use";
			eCP_ExitButtonText.text = "Exit";			
		}
	}
	
	public void InputCouponNumber (string cStr){
		// The counter rises before the check, so 27 calls append their strings; the 28th call
		// clears the code, resets the counter and shows a warning instead of appending.
		MaxinputNum++;
		if(MaxinputNum>27){
			MaxinputNum = 0;
			inputCouponCode = string.Empty;
			eCP_InputText.text = inputCouponCode;
			if(EM_GameSystem.GameLanguage==EM_GameSystem.LANGUAGE.KOR){
				eCP_Sub_Text.text = "쿠폰 번호를 다시 확인하세요!";
			}else{
				eCP_Sub_Text.text = "Please check your coupon code!";
			}
		}else{
			eCP_Sub_Text.text = string.Empty;
			inputCouponCode += cStr;
			eCP_InputText.text = inputCouponCode;
		}
	}
	
	public void DelInputCouponNumber(){
		if(EM_GameSystem.GameLanguage==EM_GameSystem.LANGUAGE.KOR){
			eCP_Sub_Text.text = "쿠폰 번호를 입력 하세요!";
		}else{
			eCP_Sub_Text.text = "Use your coupon code!";
		}
		MaxinputNum = 0;
		inputCouponCode = string.Empty;
		eCP_InputText.text = inputCouponCode;
	}
	
	public void InputCodeButtonPlay(){
		if(inputCouponCode=="AWTESTMODE123"){
			Application.LoadLevel("EM_AWScene");
			return;	
		}
		
		// The code is sent for checking only while Social.localUser is authenticated; otherwise
		// only a message is shown and nothing is sent.
		if(Social.localUser.authenticated){
			eM_ParseManger_GO.GetComponent<UnityParseManager>().ParseCouponInfoCheck(inputCouponCode);
			StartCoroutine(CouponUsePlay());					
		}else{
			if(EM_GameSystem.GameLanguage==EM_GameSystem.LANGUAGE.KOR){
				eCP_Sub_Text.text = "구글 게임 로그인 상태일때만 쿠폰 사용이 가능합니다.";
			}else{
				eCP_Sub_Text.text = " Google game login status when coupons are available.";
			}
		}
	}
	
	IEnumerator CouponUsePlay(){
		// All three buttons stay locked until the six waits finish, so the code cannot be cleared,
		// resent or abandoned while the check runs.
		eCP_DelButton.interactable = false;
		eCP_InputButton.interactable = false;
		eCP_ExitButton.interactable = false;
		
		yield return new WaitForSeconds(1);
		eCP_Sub_Text.text = "Coupon Loading.";
		yield return new WaitForSeconds(1);
		eCP_Sub_Text.text = "Coupon Loading..";
		yield return new WaitForSeconds(1);
		eCP_Sub_Text.text = "Coupon Loading...";
		yield return new WaitForSeconds(1);
		eCP_Sub_Text.text = "Coupon Loading....";
		yield return new WaitForSeconds(1);
		eCP_Sub_Text.text = "Wait 1 second.....";
		yield return new WaitForSeconds(1);
		
		eCP_DelButton.interactable = true;
		eCP_InputButton.interactable = true;
		eCP_ExitButton.interactable = true;
		
		// The status is read once, after the waits; any value outside 0 to 5 shows no message and
		// leaves the last loading text on screen.
		switch(EM_GameSystem.couponLoadStatus)
		{
		case 1:
			// Counts up to 5 are granted as given and larger counts as 1: a count of 3 calls
			// CashItemBuyProcess(3), while a count of 8 calls CashItemBuyProcess(1).
			if(EM_GameSystem.couponItemCount<=5){
				eM_GameManager_GO.GetComponent<EM_GameManager>().CashItemBuyProcess(EM_GameSystem.couponItemCount);
			}else{
				eM_GameManager_GO.GetComponent<EM_GameManager>().CashItemBuyProcess(1);
			}
			// Only a successful grant closes the panel; every other status keeps it open with the
			// entered code still held.
			gameObject.SetActive(false);
			break;
		case 2:
			if(EM_GameSystem.GameLanguage==EM_GameSystem.LANGUAGE.KOR){
				eCP_Sub_Text.text = "이미 사용한 쿠폰 입니다.";
			}else{
				eCP_Sub_Text.text = "This coupon already used.";	
			}
			break;
		case 3:
			if(EM_GameSystem.GameLanguage==EM_GameSystem.LANGUAGE.KOR){
				eCP_Sub_Text.text = "해당 쿠폰은 품절 되었습니다.";
			}else{
				eCP_Sub_Text.text = "This coupon have been sold out.";	
			}
			break;
		case 4:
			if(EM_GameSystem.GameLanguage==EM_GameSystem.LANGUAGE.KOR){
				eCP_Sub_Text.text = "존재하지 않는 쿠폰 번호 입니다.";
			}else{
				eCP_Sub_Text.text = "Coupon code does not exist.";	
			}
			break;	
		case 5:
			if(EM_GameSystem.GameLanguage==EM_GameSystem.LANGUAGE.KOR){
				eCP_Sub_Text.text = "쿠폰 유효기간이 만료되었습니다.";
			}else{
				eCP_Sub_Text.text = "This coupon validity has expired.";	
			}
			break;	
		case 0:
			if(EM_GameSystem.GameLanguage==EM_GameSystem.LANGUAGE.KOR){
				eCP_Sub_Text.text = "서버와의 접속이 원활하지 않습니다.";
			}else{
				eCP_Sub_Text.text = "Check the connection to the server";	
			}
			break;	
		}
	}
}
