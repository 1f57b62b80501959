/*
 * Draws the daily stamp event panel each time it is enabled. Labels are localized by
 * EM_GameSystem.GameLanguage, and the stamps come from the shared values saveDayYear and
 * saveNewFarmStamp. On a new day, progress resets to 0. Otherwise saveNewFarmStamp picks how many
 * new-farm stamps show, and state 2 starts a bonus coroutine that grants a reward and moves the
 * state to 3. This class writes only 0 and 3; values 1 and 2 are only read here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EM_StampEventManager : MonoBehaviour
    {
    // **** Public **** //
    public Text etcText;
    public Button okButton;
    public GameObject a_Stamp_Go;
    public GameObject nf0_Stamp_Go;
    public GameObject nf1_Stamp_Go;
    public GameObject bonus_Stamp_Go;
    public Text eventMainText;
    
    public Text eventResultText;
    public GameObject eM_GameManager_GO;

    public Text stampText_1, stampText_2, stampText_3;
    // **** public **** //

    // **** Public Method **** //
    public void OnEnable()
    {
        if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR)
        {
            eventMainText.text = "<매일 스탬프 이벤트에 도전하세요!>";

            stampText_1.text = "출석\n체크";

            stampText_2.text = "새\n농장";
            stampText_3.text = "새\n농장";
        }
        else
        {
            eventMainText.text = "<Daily Challenge stamp events!>";

            stampText_1.text = "Daily\ncheck";
            
            stampText_2.text = "New\nFarm";
            stampText_3.text = "New\nFarm";
        }

        // A different day-of-year counts as a new day. Only the attendance stamp shows, and
        // eventResultText is left as it was.
        if (EM_GameSystem.saveDayYear != DateTime.Today.DayOfYear)
        {
            a_Stamp_Go.SetActive(true);
            nf0_Stamp_Go.SetActive(false);
            nf1_Stamp_Go.SetActive(false);
            bonus_Stamp_Go.SetActive(false);

            // 출석 스템프가 새로 바뀌었다면...
            // 다시 다른 이벤트 스탬프가 찍히게 셋팅해준다.
            EM_GameSystem.saveDayYear = DateTime.Today.DayOfYear;
            // Clearing this restarts the day's new-farm stamp progress.
            EM_GameSystem.saveNewFarmStamp = 0;
        }
        else
        {
            a_Stamp_Go.SetActive(true);
            // A value outside 0 to 3 matches no case, so the new-farm and bonus stamps keep
            // whatever active state they already had.
            switch (EM_GameSystem.saveNewFarmStamp)
            {
                // 아직 하나도 열지 못한 상태
                case 0:
                    nf0_Stamp_Go.SetActive(false);
                    nf1_Stamp_Go.SetActive(false);

                    if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR)
                    {
                        eventResultText.text = "특별\n보너스!";
                    }
                    else
                    {
                        eventResultText.text = "Special\nBonus!";
                    }
                    
                    break;

                // 한 곳 만의 튜토리얼을 열었다!..
                case 1:
                    nf0_Stamp_Go.SetActive(true);
                    nf1_Stamp_Go.SetActive(false);

                    if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR)
                    {
                        eventResultText.text = "특별\n보너스!";
                    }
                    else
                    {
                        eventResultText.text = "Special\nBonus!";
                    }
                    
                    break;

                // 모두 열었다면.....
                case 2:
                    nf0_Stamp_Go.SetActive(true);
                    nf1_Stamp_Go.SetActive(true);
                    
                    if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR)
                    {
                        eventResultText.text = "보너스\n지급!";
                    }
                    else
                    {
                        eventResultText.text = "Bonus\nReady!";
                    }

                    // The OK button stays locked until StampEventBonusPlay re-enables it, so the
                    // panel can't be dismissed while the bonus plays.
                    okButton.interactable = false;
                    StartCoroutine(StampEventBonusPlay());
                    break;

                // 이미 이벤트를 끝냈다면..
                case 3:

                    if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR)
                    {
                        // Only the completed state writes etcText.
                        etcText.text = "이벤트완료! - 내일 또 도전하세요~*";
                    }
                    else
                    {
                        etcText.text = "Event Complete! \n Get another challenge tomorrow~*";
                    }
                    nf0_Stamp_Go.SetActive(true);
                    nf1_Stamp_Go.SetActive(true);
                    

                    bonus_Stamp_Go.SetActive(true);
                    
                    if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR)
                    {
                        eventResultText.text = "지급완료!";
                    }
                    else
                    {
                        eventResultText.text = "-Complete!-";
                    }

                    break;
            }
        }
    }
    /// <summary>
    /// After the panel opens, the bonus stamp appears at 0.5 s. At 1.5 s, CashItemBuyProcess(1)
    /// grants the reward, the button unlocks, the panel hides, and the state becomes 3. At state 3,
    /// later openings show the completion screen instead of granting again.
    /// </summary>
    IEnumerator StampEventBonusPlay()
    {
        yield return new WaitForSeconds(0.5f);

        bonus_Stamp_Go.SetActive(true);

        yield return new WaitForSeconds(1.0f);
        eM_GameManager_GO.GetComponent<EM_GameManager>().CashItemBuyProcess(1);
        okButton.interactable = true;
        gameObject.SetActive(false);
        // This still runs after the object is hidden, because a coroutine stops only at its next
        // yield.
        EM_GameSystem.saveNewFarmStamp = 3;
    }
    // **** Public Method **** //
}
