/*
 * Checks saving and loading through the prefs file: a full save and restart, the values written
 * for a new farm, what GameQuit_2 leaves behind, and the protected value store. Because Start
 * resets every static, values seen after Start(fresh: false) can only come from the file.
 * PrefsText reads that file as JSON text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void SaveThenLoadRestoresEveryValue()
    {
        TestScene.Start();
        TestScene.GameManager.CashItemBuyProcess(2);
        EM_GameSystem.eggMoney = 5000.5f;
        EM_GameSystem.ChickenMaxCount = 15;
        EM_GameSystem.FieldLevel = 2;
        EM_GameSystem.goldEggCount = 3;
        EM_GameSystem.eggCurrentPrice = 180f;
        EM_GameSystem.eggBackupPrice = 120f;
        EM_GameSystem.eggCurrentPriceBuff_2 = 1.5f;
        EM_GameSystem.eggCurrentPriceBuff_4 = 2.5f;
        EM_GameSystem.chickenRndLevel = 4;
        EM_GameSystem.EggRndLevel = new[] { 1, 2 };
        EM_GameSystem.gameTimeSet = "01:02:03";
        EM_GameSystem.FeverModeProbability = 13;
        EM_GameSystem.FeverModeEnableLevel = 12;
        EM_GameSystem.BounsEggPrice = 7;
        EM_GameSystem.totalUseMoney = 999f;
        EM_GameSystem.couponUseCount = 2;
        EM_GameSystem.eggMoneyFarmLevel = 7;
        EM_GameSystem.saveDayYear = 100;
        EM_GameSystem.saveNewFarmStamp = 2;
        EM_GameSystem.feedItemUseCount = 5;
        EM_DataManager.Save();
        // PlayerPrefs.Save flushes to the file before the restart reads it.
        PlayerPrefs.Save();
        string items = EM_GameSystem.skillItemList;

        TestScene.Start(fresh: false);
        // Each expected value pairs with the static at the same position; with no hens saved, the
        // hen list is expected as "-0".
        Assert.Equal(new object[] { 5000.5f, 15, 2, 3, 180f, 120f, 1.5f, 2.5f, 4, 1, 2, "01:02:03", 13, 12, 7, 999f, 2, 7, 100, 2, 5, items, "-0" },
            new object[] { EM_GameSystem.eggMoney, EM_GameSystem.ChickenMaxCount, EM_GameSystem.FieldLevel, EM_GameSystem.goldEggCount,
                EM_GameSystem.eggCurrentPrice, EM_GameSystem.eggBackupPrice, EM_GameSystem.eggCurrentPriceBuff_2, EM_GameSystem.eggCurrentPriceBuff_4,
                EM_GameSystem.chickenRndLevel, EM_GameSystem.EggRndLevel[0], EM_GameSystem.EggRndLevel[1], EM_GameSystem.gameTimeSet,
                EM_GameSystem.FeverModeProbability, EM_GameSystem.FeverModeEnableLevel, EM_GameSystem.BounsEggPrice, EM_GameSystem.totalUseMoney,
                EM_GameSystem.couponUseCount, EM_GameSystem.eggMoneyFarmLevel, EM_GameSystem.saveDayYear, EM_GameSystem.saveNewFarmStamp,
                EM_GameSystem.feedItemUseCount, EM_GameSystem.skillItemList, EM_GameSystem.chickenList });
    }

    [Theory]
    [InlineData(3, 4, 10)]
    [InlineData(11, 12, 12)]
    [InlineData(502, 503, 50)]
    public void ANewFarmIsOneLevelUpWithItsBonusAndFeverChance(int level, int bonus, int fever)
    {
        TestScene.Start();
        EM_GameSystem.eggMoneyFarmLevel = level;
        EM_DataManager.ReStartSetSave();
        Assert.Equal(level + 1, SecurityPlayerPrefs.GetInt("[E]eggMoneyFarmLevel", 0));
        Assert.Equal(bonus, SecurityPlayerPrefs.GetInt("[E]BounsEggPrice", 0));
        Assert.Equal(fever, SecurityPlayerPrefs.GetInt("[E]FeverModeProbability", 0));
        Assert.Equal(1000f, SecurityPlayerPrefs.GetFloat("[E]eggMoney", 0f));
    }

    [Fact]
    public void GameQuit2LeavesOnlyThePlainMarkers()
    {
        TestScene.Start();
        EM_DataManager.Save();
        EM_DataManager.GameQuit_2();
        Dictionary<string, string> prefs = JsonSerializer.Deserialize<Dictionary<string, string>>(TestScene.PrefsText());
        // Keys are sorted case-insensitively so the comparison does not depend on file order; only
        // these five plain keys may remain.
        Assert.Equal(new[] { "BounsEggPrice", "chickenList", "eggMoney", "FeverModeProbability", "GameTimeSet" }, prefs.Keys.OrderBy(k => k.ToLowerInvariant()));
    }

    [Fact]
    public void ProtectedValuesRoundTripHiddenAndFallBackWhenChanged()
    {
        TestScene.Start();
        SecurityPlayerPrefs.SetInt("[E]a", 42);
        SecurityPlayerPrefs.SetFloat("[E]b", 2.5f);
        SecurityPlayerPrefs.SetString("[E]c", "-3-1-2");
        PlayerPrefs.SetString("plain", "kept");
        PlayerPrefs.Save();
        Assert.Equal(42, SecurityPlayerPrefs.GetInt("[E]a", 0));
        Assert.Equal(2.5f, SecurityPlayerPrefs.GetFloat("[E]b", 0f));
        Assert.Equal("-3-1-2", SecurityPlayerPrefs.GetString("[E]c", null));
        // Neither the "[E]" prefix nor the stored string may appear as plain text in the file.
        Assert.DoesNotContain("[E]", TestScene.PrefsText());
        Assert.DoesNotContain("-3-1-2", TestScene.PrefsText());

        Dictionary<string, string> prefs = JsonSerializer.Deserialize<Dictionary<string, string>>(TestScene.PrefsText());
        // Protected entries are those stored under 64-character keys; changing each value's first
        // character between A and B alters the data, so GetInt must return the default 7.
        foreach (KeyValuePair<string, string> pref in prefs.Where(p => p.Key.Length == 64))
        {
            PlayerPrefs.SetString(pref.Key, (pref.Value[0] == 'A' ? "B" : "A") + pref.Value.Substring(1));
        }
        Assert.Equal(7, SecurityPlayerPrefs.GetInt("[E]a", 7));

        // DeleteAll removes the protected entries, so GetFloat returns its default, but the plain
        // "kept" entry must survive.
        SecurityPlayerPrefs.DeleteAll();
        Assert.Equal(-1f, SecurityPlayerPrefs.GetFloat("[E]b", -1f));
        Assert.Equal("kept", PlayerPrefs.GetString("plain"));
    }
}
