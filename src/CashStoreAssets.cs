using Soomla.Store;

/// <summary>
/// The store's goods: the three cash packs that CashStoreScripts sells.
/// </summary>
public class CashStoreAssets : IStoreAssets
{
    public PurchasableVirtualItem[] GetGoods()
    {
        return new PurchasableVirtualItem[] {
            new PurchasableVirtualItem("Cash_pack_01"),
            new PurchasableVirtualItem("Cash_pack_02"),
            new PurchasableVirtualItem("Cash_pack_03")
        };
    }
}
