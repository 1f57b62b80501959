/*
 * Opens single panels and objects in the scene and checks their timed behaviour: the egg deal and
 * bonus deal sliders and results, slider limits, flying eggs, fever mode, the English help text,
 * daily and new-farm stamps, and the popup and stop objects closing. TestScene.Wait advances time
 * in 0.02 s frames, so each wait stands for game time. Results are read from EM_GameSystem statics
 * and the popup text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests
{
    [Fact]
    public void TheEggDealSetsTheRoundedPriceAndHidesTheNpcAfterwards()
    {
        TestScene.Start();
        TestScene.Open("EggDealPanel");
        EM_EggDeal deal = TestScene.Get<EM_EggDeal>("EggDealPanel");
        Assert.True(TestScene.Get<SpriteRenderer>("Npc_1").flipX);
        Assert.StartsWith("<Max Price: ", deal.eggDealText.text);
        float start = deal.eggSlider.value;
        deal.ClickDealBtn_1();
        // One click must raise the slider by exactly 2.5.
        Assert.Equal(start + 2.5f, deal.eggSlider.value);
        // Wait(8) runs 400 frames; by then the deal has ended, the panel and NPC are hidden and
        // bonus mode is off.
        TestScene.Wait(8);
        Assert.False(TestScene.IsOpen("EggDealPanel"));
        Assert.False(TestScene.IsOpen("Npc_1"));
        Assert.False(EM_GameSystem.isEggDealPulsMode);
        // The new price is the rounded slider value, e.g. 152.4 becomes 152.
        Assert.Equal(Mathf.Round(deal.eggSlider.value), EM_GameSystem.eggCurrentPrice);
        Assert.Equal("New egg price: " + EM_GameSystem.eggCurrentPrice + "G", TestScene.PopUp);
    }

    [Fact]
    public void TheBonusDealAddsItsResultAndTheLevelBonus()
    {
        TestScene.Start();
        EM_GameSystem.eggCurrentPrice = 100f;
        EM_GameSystem.BounsEggPrice = 5;
        TestScene.Open("EggDealPlusPanel");
        TestScene.Wait(8);
        EM_EggDealPlus deal = TestScene.Get<EM_EggDealPlus>("EggDealPlusPanel");
        Assert.Equal(Mathf.Round(deal.eggSlider.value), EM_GameSystem.EggDealPulsValue);
        // The new price is the old 100 plus BounsEggPrice 5 plus the rounded bonus, e.g. a bonus
        // of 20 gives 125.
        Assert.Equal(105f + EM_GameSystem.EggDealPulsValue, EM_GameSystem.eggCurrentPrice);
        Assert.StartsWith("Egg price +" + EM_GameSystem.EggDealPulsValue + "G!", TestScene.PopUp);
    }

    [Fact]
    public void TheSliderStaysInRangeAndTheNpcRestsAtPriceOne()
    {
        TestScene.Start();
        TestScene.Open("EggDealPanel");
        EM_EggDeal deal = TestScene.Get<EM_EggDeal>("EggDealPanel");
        deal.eggSlider.value = 10000f;
        deal.ClickDealBtn_1();
        // A value set above the range is clamped to maxValue once the button is pressed.
        Assert.Equal(deal.eggSlider.maxValue, deal.eggSlider.value);
        deal.eggSlider.value = 1.5f;
        TestScene.Wait(1.1);
        // From 1.5, the slider must reach 0 within 1.1 s and stay there three seconds later, with
        // the NPC skill text empty.
        Assert.Equal(0f, deal.eggSlider.value);
        TestScene.Wait(3);
        Assert.Equal(0f, deal.eggSlider.value);
        Assert.Equal(string.Empty, deal.eDP_NpcSkillText_2.text);
    }

    [Fact]
    public void AnEggFliesToTheCollectionPointAndHensEggsFlyInGameMode()
    {
        TestScene.Start();
        GameManagerTests.SaveHens("-1-2");
        TestScene.Start(fresh: false);
        Transform egg = Host.Find("Egg").transform;
        Transform henEgg = Host.Find("Chicken_1").GetComponentInChildren<EM_EggMove_b2>().transform;
        TestScene.Wait(0.2);
        // After 0.2 s the loose egg and a hen's egg must be in flight within these x ranges; by
        // 0.6 s the loose egg is gone.
        Assert.InRange(egg.position.x, 0.5f, 1.5f);
        Assert.InRange(henEgg.position.x, 0.3f, 1.5f);
        TestScene.Wait(0.4);
        Assert.Null(Host.Find("Egg"));

        EM_GameSystem.GameModeChack = false;
        float x = henEgg.position.x;
        TestScene.Wait(0.2);
        // With GameModeChack false the hen's egg must not move.
        Assert.Equal(x, henEgg.position.x);
    }

    [Fact]
    public void FeverModeLastsItsLifeTime()
    {
        TestScene.Start();
        TestScene.Open("FeverModePanel");
        Text money = TestScene.GameManager.eggMoneyText;
        Assert.True(EM_GameSystem.isFeverMode);
        Assert.Equal(Color.red, money.color);
        Assert.Equal(1.2f, money.transform.localScale.x);
        Assert.Equal(1.5f, TestScene.Get<AudioSource>("EM_SoundManager").pitch);
        // Fever mode sets red, 1.2 scale and 1.5 pitch, and after 10.1 s must restore black, 1 and
        // 1, and close its panel.
        TestScene.Wait(10.1);
        Assert.False(EM_GameSystem.isFeverMode);
        Assert.Equal(Color.black, money.color);
        Assert.Equal(1f, money.transform.localScale.x);
        Assert.Equal(1f, TestScene.Get<AudioSource>("EM_SoundManager").pitch);
        Assert.False(TestScene.IsOpen("FeverModePanel"));
    }

    [Fact]
    public void TheHelpPanelIsInEnglishOnEnglishMachines()
    {
        TestScene.Start();
        TestScene.Open("GameHelpPanel");
        EM_GameHelpPanelLocal help = TestScene.Get<EM_GameHelpPanelLocal>("GameHelpPanel");
        Assert.Equal("Help", help.gHP_SubText[1].text);
        Assert.Equal("Level", help.gHP_SubText[14].text);
    }

    [Fact]
    public void StampsFollowTheDayAndTheNewFarmCount()
    {
        TestScene.Start();
        EM_StampEventManager stamps = TestScene.Get<EM_StampEventManager>("StampEventPanel");
        EM_GameSystem.saveDayYear = 0;
        EM_GameSystem.saveNewFarmStamp = 2;
        TestScene.Open("StampEventPanel");
        // A stored day other than today is replaced by today's day of year, and the new-farm stamp
        // count is reset to 0.
        Assert.Equal(DateTime.Today.DayOfYear, EM_GameSystem.saveDayYear);
        Assert.Equal(0, EM_GameSystem.saveNewFarmStamp);

        EM_GameSystem.saveNewFarmStamp = 1;
        // The panel is switched off first so the next Open activates it again.
        Host.Find("StampEventPanel").SetActive(false);
        TestScene.Open("StampEventPanel");
        Assert.True(stamps.nf0_Stamp_Go.activeSelf);
        Assert.False(stamps.nf1_Stamp_Go.activeSelf);
        Assert.Equal("Special\nBonus!", stamps.eventResultText.text);

        EM_GameSystem.saveNewFarmStamp = 3;
        Host.Find("StampEventPanel").SetActive(false);
        TestScene.Open("StampEventPanel");
        Assert.Equal("-Complete!-", stamps.eventResultText.text);
    }

    [Fact]
    public void TwoNewFarmStampsGiveTheBonus()
    {
        TestScene.Start();
        EM_GameSystem.saveDayYear = DateTime.Today.DayOfYear;
        EM_GameSystem.saveNewFarmStamp = 2;
        TestScene.Open("StampEventPanel");
        Assert.False(TestScene.Get<EM_StampEventManager>("StampEventPanel").okButton.interactable);
        // On the same day with two stamps the OK button starts disabled; 1.6 s later the count is
        // 3, the panel is closed and one item is granted.
        TestScene.Wait(1.6);
        Assert.Equal(3, EM_GameSystem.saveNewFarmStamp);
        Assert.False(TestScene.IsOpen("StampEventPanel"));
        Assert.StartsWith("1 Special Item(s)!", TestScene.PopUp);
    }

    [Fact]
    public void ThePopUpAndTheStopObjectsCloseAfterTheirTime()
    {
        TestScene.Start();
        EM_GameSystem.systemPopText = "Hello";
        TestScene.Open("SystemTextPopUp");
        TestScene.Open("StopSound");
        Assert.Equal("Hello", TestScene.PopUp);
        TestScene.Wait(1.1);
        // StopSound must be closed 1.1 s after opening, and the popup 3.1 s after opening.
        Assert.False(TestScene.IsOpen("StopSound"));
        TestScene.Wait(2);
        Assert.Null(TestScene.PopUp);
    }
}
