/*
 * Checks the cash store's purchase results: an unpaid market cancels each pack, a paying market
 * grants each pack's item count, and an unknown item id shows the exception text.
 */
using System.Reflection;
using Soomla.Store;
using Xunit;

public class StoreTests
{
    [Fact]
    public void TheUnpaidMarketCancelsAndTheNextTapIsTaken()
    {
        TestScene.Start();
        CashStoreScripts store = TestScene.Get<CashStoreScripts>("CashStoreScripts");
        store.Buyitem_1();
        Assert.Equal("/구매 취소 Cash_pack_01", store.systemText.text);
        store.Buyitem_2();
        Assert.Equal("/구매 취소 Cash_pack_02", store.systemText.text);
        Assert.Null(TestScene.PopUp);
    }

    [Theory]
    [InlineData("Buyitem_1", 3)]
    [InlineData("Buyitem_2", 7)]
    [InlineData("Buyitem_3", 10)]
    public void APaidPackGrantsItsItems(string button, int items)
    {
        TestScene.Start();
        StoreInventory.MarketPaysForTest = true;
        CashStoreScripts store = TestScene.Get<CashStoreScripts>("CashStoreScripts");
        // The button method is looked up by name so one test covers all three packs: 3, 7 and 10
        // items.
        typeof(CashStoreScripts).GetMethod(button).Invoke(store, null);
        Assert.StartsWith("/구매 성공 Cash_pack_", store.systemText.text);
        Assert.StartsWith(items + " Special Item(s)!", TestScene.PopUp);
    }

    [Fact]
    public void AnUnknownItemShowsTheException()
    {
        TestScene.Start();
        CashStoreScripts store = TestScene.Get<CashStoreScripts>("CashStoreScripts");
        // RequestBuy is non-public, so reflection calls it with an unknown id; afterwards
        // Buyitem_1 must still give the normal cancel text.
        typeof(CashStoreScripts).GetMethod("RequestBuy", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(store, new object[] { "Cash_pack_99" });
        Assert.Equal("Exception : No store item with id Cash_pack_99", store.systemText.text);
        store.Buyitem_1();
        Assert.Equal("/구매 취소 Cash_pack_01", store.systemText.text);
    }
}
