/*
 * Sells three cash packs through the Soomla store. Start subscribes to store events and
 * initializes the store if needed, the Buyitem buttons send a product ID through RequestBuy, and
 * the purchase or cancel callbacks finish the request. The onRequest and buyID fields are shared
 * between the request and the callbacks, so only one purchase can be pending at a time. The reward
 * is chosen from buyID, not from the item the callback receives. OnDestroy stops the background
 * billing service and removes the handlers added in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System.Collections.Generic;
    
    public class CashStoreScripts : MonoBehaviour
	{
        string buyID = "";
        /// <summary>
        /// Set when a purchase starts and cleared on success, on cancel or on an exception. While
        /// it is true, RequestBuy ignores further taps.
        /// </summary>
        bool onRequest = false;
        public Text systemText;
        public GameObject eM_GameManager;

        void Start()
        {
            StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;

            StoreEvents.OnMarketPurchase += OnMarketPurchase;
            StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;

            // Initialization is skipped when the store is already up.
            if (!SoomlaStore.Initialized)
            {
                SoomlaStore.Initialize(new CashStoreAssets());
            }
        }

        public void Buyitem_1()
        {
            RequestBuy("Cash_pack_01");
        }

        public void Buyitem_2()
        {
            RequestBuy("Cash_pack_02");
        }

        public void Buyitem_3()
        {
            RequestBuy("Cash_pack_03");
        }

        void RequestBuy(string productID)
        {
            // A tap made while another purchase is pending is dropped without any message.
            if (!onRequest)
            {
                try
                {
                    systemText.text = "ok productID : " + productID;

                    onRequest = true;
                    buyID = productID;

                // The result arrives later through OnMarketPurchase or OnMarketPurchaseCancelled,
                // and both clear onRequest. If BuyItem throws, the catch clears the flag so the
                // player can try again.
                StoreInventory.BuyItem(buyID);
                }
                catch (System.Exception e)
                {
                    onRequest = false;

                    systemText.text = "Exception : " + e.Message;

                }
            }
        }

        public void OnSoomlaStoreInitialized()
        {
            SoomlaStore.StartIabServiceInBg();
        }

        void OnDestroy()
        {
            // Stops the billing service started in OnSoomlaStoreInitialized, then unhooks the
            // handlers so no store event reaches this destroyed object.
            SoomlaStore.StopIabServiceInBg();

            StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;

            StoreEvents.OnMarketPurchase -= OnMarketPurchase;
            StoreEvents.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelled;
    }

        public void OnMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> payload)
        {
            systemText.text = "/구매 성공 " + buyID;
            
            // The pack is mapped to an amount, e.g. Cash_pack_02 gives CashItemBuyProcess(7). An
            // unknown buyID grants nothing but still clears onRequest.
            switch (buyID)
            {
                    case "Cash_pack_01":
                        eM_GameManager.GetComponent<EM_GameManager>().CashItemBuyProcess(3);
                break;
                    case "Cash_pack_02":
                        eM_GameManager.GetComponent<EM_GameManager>().CashItemBuyProcess(7);
                break;
                case "Cash_pack_03":
                        eM_GameManager.GetComponent<EM_GameManager>().CashItemBuyProcess(10);
                break;
            }
            onRequest = false;
        }

        public void OnMarketPurchaseCancelled(PurchasableVirtualItem pvi)
        {
            systemText.text = "/구매 취소 " + buyID;
            onRequest = false;
        }
    }
