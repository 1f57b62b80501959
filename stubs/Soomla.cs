// Stand-in for the Soomla in-app store (billing service, not on these machines). The market answers
// unpaid: a purchase raises OnMarketPurchaseCancelled. Only a test may set MarketPaysForTest.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
    public class PurchasableVirtualItem
    {
        public PurchasableVirtualItem(string itemId)
        {
            ItemId = itemId;
        }

        public string ItemId { get; private set; }
    }

    public interface IStoreAssets
    {
        PurchasableVirtualItem[] GetGoods();
    }

    public static class SoomlaStore
    {
        internal static IStoreAssets assets;
        internal static bool iabServiceStarted;

        public static bool Initialized { get; private set; }

        public static void Initialize(IStoreAssets storeAssets)
        {
            assets = storeAssets;
            Initialized = true;
            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
        }

        public static void StartIabServiceInBg()
        {
            // Only sets a flag and starts no billing service, unlike Soomla.
            iabServiceStarted = true;
        }

        public static void StopIabServiceInBg()
        {
            iabServiceStarted = false;
        }
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized;
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
    }

    public static class StoreInventory
    {
        /// <summary>Set by a test alone: the market then pays.</summary>
        public static bool MarketPaysForTest;

        /// <summary>
        /// Answers at once, inside this call, from MarketPaysForTest, with a new GUID as payload;
        /// Soomla waits on the billing service and answers later.
        /// </summary>
        public static void BuyItem(string itemId)
        {
            if (!SoomlaStore.Initialized)
            {
                throw new InvalidOperationException("The store is not initialized");
            }
            PurchasableVirtualItem item = SoomlaStore.assets.GetGoods().FirstOrDefault(g => g.ItemId == itemId);
            if (item == null)
            {
                throw new ArgumentException("No store item with id " + itemId);
            }
            if (MarketPaysForTest)
            {
                StoreEvents.OnMarketPurchase?.Invoke(item, Guid.NewGuid().ToString(), new Dictionary<string, string>());
            }
            else
            {
                StoreEvents.OnMarketPurchaseCancelled?.Invoke(item);
            }
        }
    }
}
