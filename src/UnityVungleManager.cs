using UnityEngine;
using UnityEngine.UI;

public class UnityVungleManager : MonoBehaviour
{


    int vungleAdscount;
    System.Action onAdEnded; // OnDestroy takes it off the static event, so a reloaded scene rewards once
	
    void Start()
    {
		
		VungleAndroid.init ("YOUR_VUNGLE_APP_ID");
        initializeEventHandlers();
    }
    
	public void VungleAdsPlay() {

		if (Vungle.isAdvertAvailable ())
		{
			VungleAndroid.playAd(false, string.Empty);
		}
		
	}

	public void WorkVungleAds() {
		
		if (Vungle.isAdvertAvailable ())
		{
			// Only plays that found an ad available are counted.
			vungleAdscount++;

			// The count is shown in the object named SystemText_3, which must exist in the scene.
			GameObject.Find("SystemText_3").GetComponent<Text>().text = vungleAdscount + "회 진행";

			VungleAndroid.playAd(false, string.Empty);
			
		}

	}
 

	//이벤트 핸들러
    void initializeEventHandlers()
	{
		// 모바일 풀스크린 광고가 시작할 때 발생하는 이벤트 핸들러 입니다.
		Vungle.onAdStartedEvent += () => {
		};
		
		// 모바일 풀스크린 광고가 종료될 때 발생하는 이벤트 핸들러 입니다.
		Vungle.onAdEndedEvent += onAdEnded = () => {

			if(EM_GameSystem.adsFreeItemMode== true)
			{
				// The flag is cleared before the item is granted, so the next ended ad gives the
				// mini-game reward instead.
				EM_GameSystem.adsFreeItemMode = false;
				GameObject.Find("EM_GameManager").GetComponent<EM_GameManager>().Ads_SpecialItem_GetOneRandom();
			}
			else
			{
				GameObject.Find("EM_MiniGame5_Manager").GetComponent<EM_MiniGame5_Manager>().MiniGame5_Reward_On();
	
			}

		};
		
		// 광고 시청 횟수가 변경될 때 발생하는 이벤트 핸들러 입니다.
		// timeWatched : 시청한 광고의 시간(초)
		// totalDuration : 광고의 총 재생 시간(초)
		Vungle.onAdViewedEvent += ( double timeWatched, double totalDuration ) => {
		};
		
		// 캐시된 광고가 준비되면 발생하는 이벤트 핸들러 입니다.
		Vungle.onCachedAdAvailableEvent += () => {
		};
	}

    void OnDestroy()
    {
        Vungle.onAdEndedEvent -= onAdEnded;
    }
}
