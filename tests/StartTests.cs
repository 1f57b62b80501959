/*
 * Checks what a start loads (the language from the UI culture, both data tables and the first
 * texts) and that quitting, even after a level load, ends the frame loop with a save.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsTheTablesAndPicksTheMachineLanguage()
    {
        TestScene.Start("ko-KR");
        Assert.Equal(EM_GameSystem.LANGUAGE.KOR, EM_GameSystem.GameLanguage);
        Assert.Equal(5, EM_DataManager.Instance.eM_ChickenNpcData.List.Count);
        Assert.Equal(500, EM_DataManager.Instance.eM_ChickenLevelData.List.Count);
        Assert.Equal("1000G", TestScene.GameManager.eggMoneyText.text);
        Assert.Equal("농장 레벨 : 1", TestScene.GameManager.farmLevelText.text);

        TestScene.Start("en-US");
        Assert.Equal(EM_GameSystem.LANGUAGE.ENG, EM_GameSystem.GameLanguage);
        Assert.Equal("Farm Level : 1", TestScene.GameManager.farmLevelText.text);
    }

    [Fact]
    public void QuitEndsTheFrameWithTheQuitTimeSave()
    {
        TestScene.Start();
        EM_GameSystem.eggMoney = 1234f;
        Application.Quit();
        // RunFrame returns false once Quit has run, and the file must already hold the new
        // eggMoney as a plain value.
        Assert.False(Host.RunFrame(0.02));
        Assert.Contains("\"eggMoney\": \"1234\"", TestScene.PrefsText());

        TestScene.Start();
        EM_GameSystem.eggMoney = 4321f;
        Application.LoadLevel("EM_LoadingScene");
        Application.Quit();
        Assert.False(Host.RunFrame(0.02));
        Assert.Contains("\"eggMoney\": \"4321\"", TestScene.PrefsText());
    }
}
