/*
 * Drives the scene's ad and push handlers and checks what each one grants: Unity Ads rewards that
 * depend on the open mini-game, skipped or failed results, Chartboost's ready flag over time,
 * Vungle rewards and push offer texts. Each test starts with TestScene.Start, so statics and the
 * prefs file begin fresh, and most read the reward from the system popup text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
    [Fact]
    public void AFinishedAdOpensTheBonusDealInMiniGame1AndGivesAnItemInMiniGame4()
    {
        TestScene.Start();
        UnityAdsShow ads = TestScene.Get<UnityAdsShow>("UnityAdsShow");
        TestScene.Open("EM_MiniGame1_Manager");
        ads.ShowAd();
        Assert.True(TestScene.IsOpen("EggDealPlusPanel"));
        // In mini-game 1 the reward is the opened bonus deal panel, not a popup, so PopUp must
        // still read null.
        Assert.Null(TestScene.PopUp);

        TestScene.Open("EM_MiniGame4_Manager");
        ads.ShowAd();
        Assert.StartsWith("1 Special Item(s)!", TestScene.PopUp);
    }

    [Fact]
    public void ASkippedOrFailedAdRewardsNothing()
    {
        TestScene.Start();
        TestScene.Open("EM_MiniGame4_Manager");
        UnityAdsShow ads = TestScene.Get<UnityAdsShow>("UnityAdsShow");
        ads.HandleShowResult(ShowResult.Skipped);
        ads.HandleShowResult(ShowResult.Failed);
        Assert.Null(TestScene.PopUp);
    }

    [Fact]
    public void ChartboostsFlagFollowsTheCacheAndItsAdGivesTheMiniGame3Reward()
    {
        TestScene.Start();
        TestScene.Open("EM_MiniGame3_Manager");
        // Wait(30.1) runs 1505 frames of 0.02 s; the flag must be false after the first wait, true
        // after the second, and false again a wait after the ad is shown.
        TestScene.Wait(30.1);
        Assert.False(EM_GameSystem.ChartBoostEnable);
        TestScene.Wait(30.1);
        Assert.True(EM_GameSystem.ChartBoostEnable);
        TestScene.Get<UnityChartboostManager>("UnityChartboostManager").ChartBoostAdsShow();
        Assert.StartsWith("1 Special Item(s)!", TestScene.PopUp);
        TestScene.Wait(30.1);
        Assert.False(EM_GameSystem.ChartBoostEnable);
    }

    [Fact]
    public void VungleAdsGiveTheFreeItemOrTheMiniGame5Reward()
    {
        TestScene.Start();
        UnityVungleManager vungle = TestScene.Get<UnityVungleManager>("UnityVungleManager");
        EM_GameSystem.adsFreeItemMode = true;
        vungle.WorkVungleAds();
        Assert.Equal("1회 진행", TestScene.Get<Text>("SystemText_3").text);
        Assert.False(EM_GameSystem.adsFreeItemMode);
        Assert.StartsWith("1 Special Item(s)!", TestScene.PopUp);

        // The popup is switched off so the next assertion reads the mini-game 5 reward rather than
        // the leftover text.
        Host.Find("SystemTextPopUp").SetActive(false);
        TestScene.Open("EM_MiniGame5_Manager");
        vungle.VungleAdsPlay();
        Assert.StartsWith("1 Special Item(s)!", TestScene.PopUp);

        // The scene loaded again: one ad still gives one reward.
        Object.Destroy(vungle.gameObject);
        vungle = new GameObject("UnityVungleManager").AddComponent<UnityVungleManager>();
        Host.RunFrame(0.02);
        EM_GameSystem.adsFreeItemMode = true;
        vungle.VungleAdsPlay();
        TestScene.GameManager.ItemListDataMake();
        // skillItemList has the form "-a-b-c", so Split gives a leading empty string that Skip(1)
        // drops. The three ads give one item each (free item, mini-game 5, new manager), so the
        // sum must be 3 with nothing extra from the destroyed manager.
        Assert.Equal(3, EM_GameSystem.skillItemList.Split('-').Skip(1).Sum(int.Parse));
    }

    [Fact]
    public void APushShowsItsOfferAndDiscountWins()
    {
        TestScene.Start();
        UnityOneSignal push = TestScene.Get<UnityOneSignal>("UnityOneSignal");
        OneSignal.Receive("Hello", null);
        Assert.Equal(string.Empty, push.pushText1.text + push.pushText2.text);
        // When both DC and BC are sent, only the discount text is set and the second text stays
        // empty; BC alone fills the second text.
        OneSignal.Receive("Hello", new Dictionary<string, object> { { "DC", "" }, { "BC", "" } });
        Assert.Equal("DISCOUNT!", push.pushText1.text);
        Assert.Equal(string.Empty, push.pushText2.text);
        OneSignal.Receive("Hello", new Dictionary<string, object> { { "BC", "" } });
        Assert.Equal("BONUS CREDITS!", push.pushText2.text);
    }
}
