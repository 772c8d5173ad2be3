/*
 * Runs the star store across scenes. At start it turns ads off if UserSettings reports a purchase,
 * and builds three button labels from locally stored purchase marks. It then subscribes to Soomla
 * store events and initializes the store with VallanorStoreAssets. When market item details
 * arrive, the labels are rebuilt with market prices. When a purchase completes, the matching good
 * adds stars, writes a purchase mark, updates its label, refreshes any open store screen and house
 * menu, and turns ads off.
 */
using UnityEngine;
using System;
using Soomla.Store;
using System.Collections.Generic;

public class VallanorStoreMngr : MonoBehaviour
{
    public VallanorAdMngr vallanorAdMngr;
    public string sBtnFiveStar = string.Empty;
    public string sBtnFifteenStar = string.Empty;
    public string sBtnThirtyStar = string.Empty;


    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // If UserSettings reports a purchase, ads are turned off before the store is set up.
        if (UserSettings.IsPurchased())
        {
            vallanorAdMngr.Purchased();
        }

        // Labels use fixed prices until onMarketItemsRefreshFinished replaces them with market
        // prices.
        string sState = "(One Time Only)";
        if (IsPurchased(VallanorStoreAssets.vgFiveStarOneTime))
        {
            sState = "(Already Purchased)";
        }
        sBtnFiveStar = "Buy 5 Stars(0.99$)" + "\n" + sState;
        sState = "(One Time Only)";
        if (IsPurchased(VallanorStoreAssets.vgFifteenStarOneTime))
        {
            sState = "(Already Purchased)";
        }
        sBtnFifteenStar = "Buy 15 Stars(1.99$)" + "\n" + sState;
        sState = "(One Time Only)";
        if (IsPurchased(VallanorStoreAssets.vgThirtyStarOneTime))
        {
            sState = "(Already Purchased)";
        }
        sBtnThirtyStar = "Buy 30 Stars(2.99$)" + "\n" + sState;


        // Handlers are attached before Initialize so that events raised during or after
        // initialization reach them.
        StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
        StoreEvents.OnMarketRefund += onMarketRefund;
        StoreEvents.OnMarketPurchase += onMarketPurchase;
        StoreEvents.OnMarketItemsRefreshFinished += onMarketItemsRefreshFinished;

        SoomlaStore.Initialize(new VallanorStoreAssets());
    }


    /// <summary>
    /// Writes a purchase mark under the good's ID with suffixes 0 to 3. Three random integers are
    /// stored in chained form, and the fourth key holds a sum computed from them that IsPurchased
    /// recomputes. For example, ui1 500, ui2 1500 and ui3 4500 are stored as 548, 952 and 3796,
    /// with the sum 7002.
    /// </summary>
    void SetPurchaded(VirtualGood vg)
    {
        int ui1 = UnityEngine.Random.Range(123, 987);
        int ui2 = UnityEngine.Random.Range(1000, 2000);
        int ui3 = UnityEngine.Random.Range(4000, 5000);
            
        
        int ui11 = 1048 - ui1;
        int ui22 = ui2 - ui11;

        int ui33 = ui3- ui22 + 248;

        int uiSum = (ui1 % 3) + (ui1 % 4) + (ui2 % 6) + (ui2 % 5) + (ui3 % 9) + (ui1 * 2) + ui2 + ui3;


        PlayerPrefs.SetInt(vg.ID + "0", ui11);
        PlayerPrefs.SetInt(vg.ID + "1", ui22);
        PlayerPrefs.SetInt(vg.ID + "2", ui33);
        PlayerPrefs.SetInt(vg.ID + "3", uiSum);
    }

    /// <summary>
    /// Undoes the chain in reverse: ui1 = 1048 − key0, ui2 = key1 + key0, and ui3 = key2 + key1 −
    /// 248. The values 548, 952 and 3796 give back 500, 1500 and 4500, and the sum 7002 matches. A
    /// missing key, read as the −100000 default, or a sum mismatch means not purchased.
    /// </summary>
    bool IsPurchased(VirtualGood vg)
    {
        int ui11 = PlayerPrefs.GetInt(vg.ID + "0", -100000);
        if (ui11 == -100000)
        {
            return false;
        }
        int ui1 = 1048 - ui11;

        int ui22 = PlayerPrefs.GetInt(vg.ID + "1", -100000);
        if (ui22 == -100000)
        {
            return false;
        }
        int ui2 = ui22 + ui11;

        int ui33 = PlayerPrefs.GetInt(vg.ID + "2", -100000);
        if (ui33 == -100000)
        {
            return false;
        }
        int ui3 = ui33 + ui22 - 248;

        int uiSumHolder = PlayerPrefs.GetInt(vg.ID + "3", -100000);
        if (uiSumHolder == -100000)
        {
            return false;
        }

        int iUisum = (ui1 % 3) + (ui1 % 4) + (ui2 % 6) + (ui2 % 5) + (ui3 % 9) + (ui1 * 2) + ui2 + ui3;

        return (iUisum == uiSumHolder ? true : false);
    }

    // Called when store items informations updated from the market.
    void onMarketItemsRefreshFinished(List<MarketItem> marketItems) {        
        string sState = "(One Time Only)";

        // Unknown product ids are ignored. sState resets for each item, so one purchased good does
        // not mark another.
        for (int i = 0; i < marketItems.Count; ++i)
        {
            sState = "(One Time Only)";
            switch (marketItems[i].ProductId)
            {
                case VallanorStoreAssets.five_star_one_time:
                    if (IsPurchased(VallanorStoreAssets.vgFiveStarOneTime))
                    {
                        sState = "(Already Purchased)";
                    }

                    sBtnFiveStar = "Buy 5 Stars(" + marketItems[i].MarketPriceAndCurrency + ")" + "\n" + sState;
                    break;
                case VallanorStoreAssets.fifteen_star_one_time:
                    if (IsPurchased(VallanorStoreAssets.vgFifteenStarOneTime))
                    {
                        sState = "(Already Purchased)";
                    }
                    sBtnFifteenStar = "Buy 15 Stars(" + marketItems[i].MarketPriceAndCurrency + ")" + "\n" + sState;
                    break;
                case VallanorStoreAssets.thirty_star_one_time:
                    if (IsPurchased(VallanorStoreAssets.vgThirtyStarOneTime))
                    {
                        sState = "(Already Purchased)";
                    }
                    sBtnThirtyStar = "Buy 30 Stars(" + marketItems[i].MarketPriceAndCurrency + ")" + "\n" + sState;
                    break;

                default:
                    break;
            }
        }

        // The store screen is refreshed only if an object tagged StoreScr exists.
        GameObject go = GameObject.FindGameObjectWithTag("StoreScr");
        if (go != null)
        {
            StoreScr storeScr = go.GetComponent<StoreScr>();
            storeScr.UpdateButtonTexts();
        }
    }

    // Called when SOOMLA Store is initialized.
    public void onSoomlaStoreInitialized() {
    }
 
    // Called when balance of virtual good increases or decreases.
    public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
    }
 
    // Called when a market purchase is refunded.
    public void onMarketRefund(PurchasableVirtualItem pvi) {
    }
 
    // Called when a market purchase is made (successfully completed).
    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
        // UserSettings is flagged before the good is matched, so any completed market purchase
        // counts.
        UserSettings.SetPurchased();

        // Compares IDs through the SoomlaEntity base to find which good was bought. An unmatched
        // ID adds no stars but still reaches the refresh and ad steps below.
        if (((Soomla.SoomlaEntity<Soomla.Store.VirtualItem>)pvi).ID == ((Soomla.SoomlaEntity<Soomla.Store.VirtualItem>)VallanorStoreAssets.vgFiveStarOneTime).ID)
        {
            UserSettings.instance.iTotalStars += 5;
            UserSettings.SaveSettings();
            SetPurchaded(VallanorStoreAssets.vgFiveStarOneTime);
            // Swaps the label's suffix for the purchased text while keeping the price already
            // shown.
            sBtnFiveStar = sBtnFiveStar.Replace("One Time Only", "Already Purchased");
        }
        else if(((Soomla.SoomlaEntity<Soomla.Store.VirtualItem>)pvi).ID == ((Soomla.SoomlaEntity<Soomla.Store.VirtualItem>)VallanorStoreAssets.vgFifteenStarOneTime).ID)
        {
            UserSettings.instance.iTotalStars += 15;
            UserSettings.SaveSettings();
            SetPurchaded(VallanorStoreAssets.vgFifteenStarOneTime);
            sBtnFifteenStar = sBtnFifteenStar.Replace("One Time Only", "Already Purchased");
        }
        else if (((Soomla.SoomlaEntity<Soomla.Store.VirtualItem>)pvi).ID == ((Soomla.SoomlaEntity<Soomla.Store.VirtualItem>)VallanorStoreAssets.vgThirtyStarOneTime).ID)
        {
            UserSettings.instance.iTotalStars += 30;
            UserSettings.SaveSettings();
            SetPurchaded(VallanorStoreAssets.vgThirtyStarOneTime);
            sBtnThirtyStar = sBtnThirtyStar.Replace("One Time Only", "Already Purchased");
        }

        // Refreshes the house menu's coin and star texts when that object exists, so the new stars
        // show at once.
        GameObject go = GameObject.FindGameObjectWithTag("HouseMngr");
        if (go != null)
        {
            go.GetComponent<MenuHouseMngr>().SetCoinAndStarTexts();
        }

        go = GameObject.FindGameObjectWithTag("StoreScr");
        if (go != null)
        {
            StoreScr storeScr = go.GetComponent<StoreScr>();
            storeScr.UpdateButtonStates();
            storeScr.UpdateButtonTexts();
        }

        // Hides the banner and keeps it from showing again.
        vallanorAdMngr.Purchased();
    }
 
    // Called when an unexpected error happens in Store module.
    public void onUnexpectedErrorInStore(string message) { }
}
