/*
 * Checks the game manager's start, quit and reward paths: the Escape quit panel, hens and items
 * written at one start and read at the next, an empty hen list, bought items and the egg deal
 * result popup. Restarts use Start(fresh: false), which reads the same prefs file again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameManagerTests
{
    /// <summary>Writes a hen list as the game's Save does, for the next start to read.</summary>
    internal static void SaveHens(string chickenList)
    {
        // The list goes under both the protected and the plain key, and PlayerPrefs.Save flushes
        // it to the file that Start(fresh: false) reads.
        SecurityPlayerPrefs.SetString("[E]chickenList", chickenList);
        PlayerPrefs.SetString("chickenList", chickenList);
        PlayerPrefs.Save();
    }

    [Fact]
    public void EscapeOpensTheQuitPanelAndCancelClosesIt()
    {
        TestScene.Start();
        Host.PressKey(KeyCode.Escape);
        Host.RunFrame(0.02);
        Assert.True(TestScene.IsOpen("EggMoneyQuitPanel"));
        EM_DataManager.GameQuitCancle();
        Assert.False(TestScene.IsOpen("EggMoneyQuitPanel"));
    }

    [Fact]
    public void ItemsAndHensComeBackAtTheNextStartAndAreSavedUnchanged()
    {
        TestScene.Start();
        TestScene.GameManager.CashItemBuyProcess(4);
        Application.Quit();
        Host.RunFrame(0.02);
        string items = EM_GameSystem.skillItemList;
        // Written after the quit save, so the restart reads this hen list instead of the one the
        // quit stored.
        SaveHens("-2-3-5");

        TestScene.Start(fresh: false);
        Assert.NotNull(GameObject.Find("Chicken_2").GetComponentInChildren<EM_EggMove_b2>());
        Assert.Null(GameObject.Find("Chicken_3"));
        Application.Quit();
        Host.RunFrame(0.02);
        // After the second quit both protected values must equal the first run's: loading and
        // saving again leaves them unchanged.
        Assert.Equal("-2-3-5", SecurityPlayerPrefs.GetString("[E]chickenList", null));
        Assert.Equal(items, SecurityPlayerPrefs.GetString("[E]skillItemList", null));
    }

    [Fact]
    public void AnEmptyHenListMakesNoHens()
    {
        TestScene.Start();
        SaveHens("-0");
        TestScene.Start(fresh: false);
        Assert.True(EM_GameSystem.isReGameDataLoad);
        Assert.Null(GameObject.Find("Chicken_1"));
        TestScene.GameManager.ChickenListDataMake();
        Assert.Equal("-0", EM_GameSystem.chickenList);
    }

    [Fact]
    public void BoughtItemsAreAddedAndTold()
    {
        TestScene.Start();
        TestScene.GameManager.CashItemBuyProcess(5);
        TestScene.GameManager.ItemListDataMake();
        // The counts after the leading empty field are summed, so buying 5 items must give a total
        // of 5.
        Assert.Equal(5, EM_GameSystem.skillItemList.Split('-').Skip(1).Sum(int.Parse));
        Assert.StartsWith("5 Special Item(s)!\nItem ", TestScene.PopUp);
    }

    [Fact]
    public void TheDealResultTellsTheNewPriceOrTheBonus()
    {
        TestScene.Start();
        EM_GameSystem.eggCurrentPrice = 150f;
        TestScene.GameManager.EggDealResultPopUp();
        Assert.Equal("New egg price: 150G", TestScene.PopUp);

        // In bonus mode the popup names the added amount and then the full price, e.g. +20G and
        // 270G.
        EM_GameSystem.isEggDealPulsMode = true;
        EM_GameSystem.EggDealPulsValue = 20f;
        EM_GameSystem.eggCurrentPrice = 270f;
        TestScene.GameManager.EggDealResultPopUp();
        Assert.Equal("Egg price +20G!\nEgg price: 270G", TestScene.PopUp);
    }
}
