using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Timed haggling panel whose result replaces the egg price. The player's taps push the slider up
/// and the rival NPC's timed pushes and skills pull it down. The panel is shown by enabling it and
/// closes itself when the clock runs out.
/// </summary>
public class EM_EggDeal : MonoBehaviour
{
    public GameObject[] eDP_Npc = new GameObject[5];

    public AudioSource audioSource;
    public AudioClip eggDeal;

    public Slider eggSlider; //계란가격 조정 슬라이더
    public Text eDP_NpcSkillText_1; //스킬사용 텍스트 ui, 첫번째
    public Text eDP_NpcSkillText_2; //스킬사용 텍스트 ui, 두번째
    public Text eggDealText; //계란가격 텍스트
    public Text eggDealPriceText; //계란가격
    public Text eggDealTimeText; // 계란가격 결정 시간 

    public GameObject eDP_NpcImg_1; //Npc이미지 ui, 첫번째 
    public GameObject eDP_NpcImg_2; //Npc이미지 ui, 두번째
    public GameObject eDP_NpcBalloonImg_1; //Npc말풍선 이미지 ui, 첫번째 
    public GameObject eDP_NpcBalloonImg_2; //Npc말풍선 이미지 ui, 두번째
    public GameObject eDP_Npc_EBg; //Npc텍스트 이미지 ui

    float BtnDealForce_1;
    float BtnDealForce_2;
    float BtnDealForce_3;

    float waitingTime; //계란가격 게임타임 
    float npcWatingTime; // npc의 기본 계란가격 클릭 쿨타임
    float npcSkillWatingTime; //npc 계란가격 스킬 쿨타임
    float eggDealTime; //계란가격 결정 시간

    private void Awake()
    {
        eDP_NpcSkillText_1.text = string.Empty; //씬이 시작할때 텍스트는 공백으로 초기화
        eDP_NpcSkillText_2.text = string.Empty;
        eDP_NpcBalloonImg_1.SetActive(false); // 시작할때 말풍선이미지 비활성화
        eDP_NpcBalloonImg_2.SetActive(false);
    }

    /// <summary>
    /// 껌딱지 NPC Setting
    /// </summary>
    public void OnDisable()
    {
        // The NPC chosen by EggDealNpcNum is hidden again when the panel closes. EggDealNpcNum
        // must not change while the panel is open, or a different NPC would be hidden and this one
        // left showing.
        eDP_Npc[EM_GameSystem.EggDealNpcNum].SetActive(false);
    }

    /// <summary>
    /// 껌딱지 NPC Setting
    /// </summary>
    private void OnEnable()
    {
        eDP_Npc[EM_GameSystem.EggDealNpcNum].SetActive(true); //씬넘버가 바뀔때 마다 알맞는 NPC 등장
        // The shared NPC object is moved under the second image slot, so it follows that slot
        // whenever the slot jumps to the handle. The 350 scale makes up for the small scale of the
        // UI parent.
        eDP_Npc[EM_GameSystem.EggDealNpcNum].transform.SetParent(eDP_NpcImg_2.transform);
        eDP_Npc[EM_GameSystem.EggDealNpcNum].transform.localPosition = Vector3.zero;
        eDP_Npc[EM_GameSystem.EggDealNpcNum].transform.localScale = new Vector3(350f, 350f, 350);
        eDP_Npc[EM_GameSystem.EggDealNpcNum].GetComponentInChildren<EM_CharAnimationController>().CurrentDir = EM_CharAnimationController.eDir.LEFT;

        eDP_NpcSkillText_2.text = string.Empty; // 계란딜 시작할때 스킬스킬 텍스트 정보 초기화
        // The upper bound of Random.Range(int, int) is exclusive, so the maximum is 200 to 350
        // inclusive.
        int eggDealNum_Max = Random.Range(200, 351); //계란가격 슬라이더 MaxValue 를 랜덤 숫자로 초기화
        eggSlider.maxValue = eggDealNum_Max; //계란가격 슬라이더 만점은 200~350 사이의 1씩 증가 랜덤값
        if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR)
        {
            eggDealText.text = "<최대 시세 : " + eggDealNum_Max + "G>" + "\n" + EM_DataManager.Instance.eM_ChickenNpcData.List[EM_GameSystem.EggDealNpcNum].npcName + "와 시세를 결정하세요!"; //계란값 텍스트과 슬라이더 동기화
        }
        else
        {
            eggDealText.text = "<Max Price: " + eggDealNum_Max + "G>" + "\nCompetition with " + EM_DataManager.Instance.eM_ChickenNpcData.List[EM_GameSystem.EggDealNpcNum].npcName_Eng + " !"; //계란값 텍스트과 슬라이더 동기화
        }
        // The slider starts at half the maximum, for example 137.5 when the maximum is 275. The
        // displayed price is rounded, so it shows as 138G.
        eggSlider.value = (eggSlider.maxValue / 2); // 슬라이더 값을 중간으로 초기화
        BtnDealForce_1 = 2.5f; //버튼 힘 수정
        // The countdown drops in 0.5 steps in Update, so 7 seconds means about 14 ticks.
        eggDealTime = 7f; // 계란값 결정 시간 수정
        waitingTime = 0;
        npcWatingTime = 0;
        npcSkillWatingTime = 0;

        // These start positions and scales must match the ones the move coroutines return to, or
        // the images snap elsewhere after their first move.
        eDP_NpcImg_1.GetComponent<RectTransform>().localPosition = new Vector3(-319f, -63f, 0f); // 첫번째 녀석의 시작 위치 설정
        eDP_NpcImg_2.GetComponent<RectTransform>().localPosition = new Vector3(323f, -55f, 0f); // 두번째 쟤의 시작 위치 설정
        eDP_NpcImg_1.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);
        eDP_NpcImg_2.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);
        eDP_Npc_EBg.SetActive(false); //' ')! 시작할때 텍스트 바탕이미지 비활성화
        eDP_NpcBalloonImg_2.SetActive(false); //시작할때 말풍선이미지 비활성화
    }

    /// <summary>
    /// 버튼 함수
    /// </summary>
    public void ClickDealBtn_1()
    {
        eggSlider.value += BtnDealForce_1;
        // Each tap starts its own coroutine, so rapid taps overlap. The earliest one to finish
        // sends the image home while later ones are still waiting.
        StartCoroutine(EggDealChickenMove());
    }

    /// <summary>
    /// ClickDealBtn_1 함수에 들어있는 기능
    /// </summary>
    /// <returns></returns>
    IEnumerator EggDealChickenMove()
    {
        audioSource.PlayOneShot(eggDeal);
        //떡대 이동
        eDP_NpcImg_1.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 0.9f);
        // The image jumps next to wherever the slider handle currently is. GameObject.Find runs on
        // every tap and needs an active object named "EggHandle".
        eDP_NpcImg_1.GetComponent<RectTransform>().localPosition = GameObject.Find("EggHandle").GetComponent<RectTransform>().localPosition + new Vector3(-70f, -65, 0f);
        //초기화
        yield return new WaitForSeconds(0.15f);
        eDP_NpcSkillText_1.text = string.Empty;
        eDP_NpcImg_1.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);
        eDP_NpcImg_1.GetComponent<RectTransform>().localPosition = new Vector3(-319f, -63f, 0f); // 2. 이동 후 0,15초 지나면 원래 자리로 이동
    }

    /// <summary>
    /// 떡대 스킬 사용하는 부분
    /// </summary>
    /// <returns></returns>
    IEnumerator EggDealChickenSkillMove()
    {
        eDP_NpcBalloonImg_1.SetActive(true);
        //떡대 이동
        eDP_NpcImg_1.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 0.9f);
        // This runs the same move as a tap but lasts longer and shows the balloon. Nothing in this
        // class starts it.
        eDP_NpcImg_1.GetComponent<RectTransform>().localPosition = GameObject.Find("EggHandle").GetComponent<RectTransform>().localPosition + new Vector3(-70f, -65, 0f);
        //참조
        yield return new WaitForSeconds(0.5f);
        eDP_NpcBalloonImg_1.SetActive(false); //껌딱지 말풍선 오브젝트 비활성화
        eDP_NpcSkillText_1.text = string.Empty;
        eDP_NpcImg_1.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);
        eDP_NpcImg_1.GetComponent<RectTransform>().localPosition = new Vector3(-319f, -63f, 0f); // 2. 이동 후 0,5초 지나면 원래 자리로 이동
    }

    /// <summary>
    /// 껌딱지 이동 부분
    /// </summary>
    /// <returns></returns>
    IEnumerator EggDealNpcMove()
    {
        //껌딱지 이동
        eDP_NpcImg_2.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 0.9f);
        // The rival lands on the handle's right side, mirroring the player image's offset on the
        // left.
        eDP_NpcImg_2.GetComponent<RectTransform>().localPosition = GameObject.Find("EggHandle").GetComponent<RectTransform>().localPosition + new Vector3(70f, -53, 0f);
        //참조
        yield return new WaitForSeconds(0.3f);
        eDP_NpcImg_2.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);
        eDP_NpcImg_2.GetComponent<RectTransform>().localPosition = new Vector3(323f, -55f, 0f); // 2. 이동 후 0,3초 지나면 원래 자리로 이동
    }

    /// <summary>
    /// 껌딱지 스킬 사용 부분
    /// </summary>
    /// <returns></returns>
    IEnumerator EggDealNpcSkillMove()
    {
        //껌딱지 이동
        eDP_NpcImg_2.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 0.9f);
        // NPC 캐릭터 색상 바꾸기
        // The NPC is tinted red while the skill shows. The white reset below only happens if the
        // coroutine finishes, and ClosePanel resets it again in case the panel is disabled
        // mid-skill.
        eDP_Npc[EM_GameSystem.EggDealNpcNum].GetComponentInChildren<SpriteRenderer>().color = Color.red;

        eDP_NpcImg_2.GetComponent<RectTransform>().localPosition = GameObject.Find("EggHandle").GetComponent<RectTransform>().localPosition + new Vector3(70f, -53, 0f);
        eDP_NpcBalloonImg_2.SetActive(true);
        eDP_Npc_EBg.SetActive(true);
        if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR)
        {
            eDP_NpcSkillText_2.text = EM_DataManager.Instance.eM_ChickenNpcData.List[EM_GameSystem.EggDealNpcNum].npcSkillName; // 껌딱지 스킬이름 텍스트 실행
        }
        else
        {
            eDP_NpcSkillText_2.text = EM_DataManager.Instance.eM_ChickenNpcData.List[EM_GameSystem.EggDealNpcNum].npcSkillName_Eng; // 껌딱지 스킬이름 텍스트 실행
        }
        //참조
        yield return new WaitForSeconds(1f);
        eDP_NpcSkillText_2.text = string.Empty;
        eDP_Npc_EBg.SetActive(false);
        eDP_NpcBalloonImg_2.SetActive(false);
        eDP_NpcImg_2.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);
        eDP_NpcImg_2.GetComponent<RectTransform>().localPosition = new Vector3(323f, -55f, 0f); // 2. 이동 후 1초 지나면 원래 자리로 이동
        eDP_Npc[EM_GameSystem.EggDealNpcNum].GetComponentInChildren<SpriteRenderer>().color = Color.white;
    }

    /// <summary>
    /// 계란가격 결정 후 게임씬에 가서 계란가격 결정 결과 Text로 알려줌
    /// </summary>
    public void ClosePanel()
    {
        eDP_Npc[EM_GameSystem.EggDealNpcNum].GetComponentInChildren<SpriteRenderer>().color = Color.white;
        // The result popup is triggered before the panel is disabled. Disabling stops this panel's
        // running coroutines, so their reset steps are skipped, and OnEnable has to restore the
        // layout.
        GameObject.Find("EM_GameManager").GetComponent<EM_GameManager>().EggDealResultPopUp();
        this.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 계란가격 Slider 숫자 && 시간
    /// </summary>
    private void Update()
    {
        if (EM_GameSystem.GameLanguage == EM_GameSystem.LANGUAGE.KOR)
        {
            // The remaining time is shown raw, for example "6.5초 남음".
            eggDealTimeText.text = eggDealTime + "초 남음";
        }
        else
        {
            eggDealTimeText.text = eggDealTime + "Sec";
        }
        eggDealPriceText.text = Mathf.Round(eggSlider.value) + "G";

        // All three timers count real frame time from zero at OnEnable.
        waitingTime += Time.deltaTime;
        npcWatingTime += Time.deltaTime;
        npcSkillWatingTime += Time.deltaTime;
        if (eggDealTime <= 0)
        {
            // The rounded slider value replaces the egg price. The mode flag tells the result
            // popup that this was a replace deal, not a bonus deal.
            EM_GameSystem.eggCurrentPrice = Mathf.Round(eggSlider.value);
            EM_GameSystem.isEggDealPulsMode = false;
            ClosePanel();
            return;
        }
        // A 0.5 second tick is taken at most once per frame. Any time past 0.5 is dropped, so the
        // clock runs slightly slower than real time.
        if (waitingTime > 0.5f) // 게임 물리타이머 스킬쿨타임 및 코루틴 돌리는 부분임!
        {
            eggDealTime -= 0.5f;
            waitingTime = 0;
        }
        if (npcWatingTime > EM_DataManager.Instance.eM_ChickenNpcData.List[EM_GameSystem.EggDealNpcNum].npcDealCoolTime)
        {
            // The NPC only acts while the price is above 1. The Slider clamps the value to its
            // minimum if the force overshoots.
            if (eggSlider.value > 1) // 슬라이더 가격이 1이면 NPC 자동 클릭코루틴 실행 안됨
            {
                eggSlider.value -= EM_DataManager.Instance.eM_ChickenNpcData.List[EM_GameSystem.EggDealNpcNum].npcDealForce; // 알맞는 npc의 클릭 DealForce 가격을 뻄 ( NPC의 기본 클릭력 )
                StartCoroutine(EggDealNpcMove());
            }
            // The cooldown resets even when the push was skipped.
            npcWatingTime = 0;
        }
        if (npcSkillWatingTime > EM_DataManager.Instance.eM_ChickenNpcData.List[EM_GameSystem.EggDealNpcNum].npcSkillCoolTime)
        {
            if (eggSlider.value > 1) // 슬라이더 가격이 1이면 NPC 자동 클릭코루틴 실행 안됨
            {
                eggSlider.value -= EM_DataManager.Instance.eM_ChickenNpcData.List[EM_GameSystem.EggDealNpcNum].npcSkillForce; // 알맞는 npc의 SkillForce 가격을 뺌 ( NPC의 스킬 클릭력 )
                StartCoroutine(EggDealNpcSkillMove());
            }
            npcSkillWatingTime = 0;
        }
    }
}
