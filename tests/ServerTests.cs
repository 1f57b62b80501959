/*
 * Exercises the game's Parse server code against a JSON store file passed to TestScene.Start:
 * sign-in and the board row, coupon grants and refusals, the coupon panel's input rules, both top
 * boards, merging the player's row, and the score tools. Row reads one record back from the store,
 * and UseCoupon runs the panel's full input sequence. Waits of about 3 s let sign-in finish before
 * server calls.
 */
using System.Linq;
using Parse;
using UnityEngine;
using Xunit;

public class ServerTests
{
    const string Coupons = @"{ ""GameCouponInfo"": [
        { ""CouponCode"": ""EGG2026"", ""CouponID"": ""7"", ""Param1"": 3, ""ExpirationDate"": 20991231, ""Amount"": 5 },
        { ""CouponCode"": ""OLDEGG"", ""CouponID"": ""8"", ""Param1"": 1, ""ExpirationDate"": 20200101, ""Amount"": 5 },
        { ""CouponCode"": ""GONE"", ""CouponID"": ""9"", ""Param1"": 1, ""ExpirationDate"": 20991231, ""Amount"": 0 } ] }";

    const string Board = @"{ ""GameBoard"": [
        { ""UserId"": ""Kim"", ""UserName"": ""Kim"", ""GameTime"": 3600, ""GameLevel"": 7, ""GoldEggCount"": 2, ""AvaterNumber"": 1 },
        { ""UserId"": ""Lee"", ""UserName"": ""Lee"", ""GameTime"": 1800, ""GameLevel"": 3, ""GoldEggCount"": 0, ""AvaterNumber"": 1 },
        { ""UserId"": ""Player"", ""UserName"": ""Player"", ""GameTime"": 5000, ""GameLevel"": 9, ""GoldEggCount"": 5, ""AvaterNumber"": 1 } ] }";

    static ParseObject Row(string className, string key, object value)
    {
        ParseObject row = null;
        // Queries rows whose key equals value; Single needs exactly one match, and row holds
        // whatever the continuation assigned when the method returns.
        ParseObject.GetQuery(className).WhereEqualTo(key, value).FindAsync().ContinueWith(t => row = t.Result.Single());
        return row;
    }

    static string UseCoupon(string code)
    {
        TestScene.Open("EventCouponPanel");
        EM_EventCouponPanel panel = TestScene.Get<EM_EventCouponPanel>("EventCouponPanel");
        // The old input is cleared before the code is typed, and the 6.2 s wait lets the panel
        // finish its check before its text is read.
        panel.DelInputCouponNumber();
        panel.InputCouponNumber(code);
        panel.InputCodeButtonPlay();
        TestScene.Wait(6.2);
        return panel.eCP_Sub_Text.text;
    }

    [Fact]
    public void SignInReportsTheLevelAndSavesTheBoardRow()
    {
        TestScene.Start();
        TestScene.Wait(3);
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(8000, Row("GameBoard", "UserId", "Player").Get<int>("GameTime"));
        GPGS gpgs = TestScene.Get<GPGS>("GPGS");
        gpgs.ShowLeaderBoardInfo();
        Assert.Equal("Username: Player\nUser ID: Player\nIsUnderage: False", gpgs.gp_Text.text);
        gpgs.SignOut();
        Assert.False(Social.localUser.authenticated);
    }

    [Fact]
    public void CouponsAreGrantedOnceAndRefusedForEachReason()
    {
        TestScene.Start(store: TestScene.Store(Coupons));
        TestScene.Wait(3);
        UseCoupon("EGG2026");
        Assert.False(TestScene.IsOpen("EventCouponPanel"));
        Assert.StartsWith("3 Special Item(s)!", TestScene.PopUp);
        // The coupon grants Param1 = 3 items, records CouponID 7 as "-7" for the player, and
        // lowers Amount from 5 to 4.
        Assert.Equal("-7", Row("GameUsedCoupon", "UserId", "Player").Get<string>("UsedCoupon"));
        Assert.Equal(4, Row("GameCouponInfo", "CouponCode", "EGG2026").Get<int>("Amount"));

        // A second use is refused and Amount stays 4. GONE has Amount 0, NOPE is absent, and
        // OLDEGG expired on 20200101, each with its own message.
        Assert.Equal("This coupon already used.", UseCoupon("EGG2026"));
        Assert.Equal(4, Row("GameCouponInfo", "CouponCode", "EGG2026").Get<int>("Amount"));
        Assert.Equal("This coupon have been sold out.", UseCoupon("GONE"));
        Assert.Equal("Coupon code does not exist.", UseCoupon("NOPE"));
        Assert.Equal("This coupon validity has expired.", UseCoupon("OLDEGG"));
    }

    [Fact]
    public void TheCouponPanelNeedsSignInResetsLongCodesAndOpensTheTestScene()
    {
        TestScene.Start();
        TestScene.Open("EventCouponPanel");
        EM_EventCouponPanel panel = TestScene.Get<EM_EventCouponPanel>("EventCouponPanel");
        panel.InputCouponNumber("EGG2026");
        panel.InputCodeButtonPlay();
        // Before sign-in the panel refuses any code.
        Assert.Equal(" Google game login status when coupons are available.", panel.eCP_Sub_Text.text);

        for (int i = 0; i < 27; i++)
        {
            panel.InputCouponNumber("A");
        }
        // After 27 appended characters the input must be emptied and the check message shown.
        Assert.Equal(string.Empty, panel.eCP_InputText.text);
        Assert.Equal("Please check your coupon code!", panel.eCP_Sub_Text.text);

        panel.InputCouponNumber("AWTESTMODE123");
        panel.InputCodeButtonPlay();
        // This code must leave a scene without EM_GameManager but with EM_DataManager.
        Assert.Null(Host.Find("EM_GameManager"));
        Assert.NotNull(Host.Find("EM_DataManager"));
    }

    [Fact]
    public void TheBoardsListByTimeAndByLevel()
    {
        TestScene.Start(store: TestScene.Store(Board));
        UnityParseManager parse = TestScene.Get<UnityParseManager>("UnityParseManager");
        parse.ParseTopBoardLoadStart(1);
        TestScene.Wait(3);
        // Board 1 sorts by ascending GameTime in h: m: s, e.g. 5000 s is 1: 23: 20, so Lee at 1800
        // comes first. Only active lines are compared.
        Assert.Equal(new[] { "1th :  0: 30: 0 [ Lee / 3 Lv ]", "2th :  1: 0: 0 [ Kim / 7 Lv ]", "3th :  1: 23: 20 [ Player / 9 Lv ]" },
            parse.boardLineText.Where(t => t.gameObject.activeInHierarchy).Select(t => t.text));
        parse.ParseTopBoardLoadStart(2);
        TestScene.Wait(3);
        // Board 2 sorts by descending level: Player at 9 first, Lee at 3 third.
        Assert.Equal("1th :  9 Lv[ Player / 1: 23: 20 ]", parse.boardLineText[0].text);
        Assert.Equal("3th :  3 Lv[ Lee / 0: 30: 0 ]", parse.boardLineText[2].text);
        parse.Top10BoardQuit();
        Assert.False(TestScene.IsOpen("Top10BoardPanel"));
    }

    [Fact]
    public void TheServerRowKeepsTheBestTimeAndHighestLevelAndGoldEggs()
    {
        TestScene.Start(store: TestScene.Store(Board));
        TestScene.Wait(3);
        // Sign-in takes the farm level from Player's server row, GameLevel 9.
        Assert.Equal(9, EM_GameSystem.eggMoneyFarmLevel);
        Assert.Equal("Farm Level : 9", TestScene.GameManager.farmLevelText.text);

        UnityParseManager parse = TestScene.Get<UnityParseManager>("UnityParseManager");
        EM_GameSystem.eggMoneyFarmLevel = 10;
        parse.ParseSave(4000f);
        // Saving 4000 replaces the stored 5000, so a lower time wins, and the level rises from 9
        // to 10.
        Assert.Equal(4000, Row("GameBoard", "UserId", "Player").Get<int>("GameTime"));
        Assert.Equal(10, Row("GameBoard", "UserId", "Player").Get<int>("GameLevel"));

        ParseObject row = Row("GameBoard", "UserId", "Player");
        // The server count is set to 5 before the check; the test then expects 6 both locally and
        // in the gold egg text.
        row["GoldEggCount"] = 5;
        row.SaveAsync();
        parse.ParseSaveGoldEggCheck();
        Assert.Equal(6, EM_GameSystem.goldEggCount);
        Assert.Equal("6 GoldEgg", TestScene.GameManager.goldEggCount_Text_GO.GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void TheScoreToolsUpdateAndRemoveByName()
    {
        TestScene.Start(store: TestScene.Store(@"{ ""GameScore"": [ { ""name"": ""Panda"", ""score"": 1 }, { ""name"": ""DelTest"", ""score"": 2 } ] }"));
        UnityParseManager parse = TestScene.Get<UnityParseManager>("UnityParseManager");
        parse.ParseSave_2();
        parse.ParseDelete();
        parse.ParseCount();
        Assert.Equal(77777, Row("GameScore", "name", "Panda").Get<int>("score"));
        // The DelTest row is still found, but its score key must be gone, so the indexer throws
        // KeyNotFoundException; Panda's score must now be 77777.
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => Row("GameScore", "name", "DelTest")["score"]);
    }
}
