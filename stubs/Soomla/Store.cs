// Stand-in for the billing SDK (Soomla, Soomla.Store). There is no market here: Initialize
// reports the goods of the store assets with their prices, and it answers unpaid, so neither
// BuyMarketItem nor RestoreTransactions ever raises a purchase.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Soomla
{
    public abstract class SoomlaEntity<T>
    {
        public string ID;

        protected SoomlaEntity(string id)
        {
            ID = id;
        }
    }
}

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public abstract class VirtualItem : SoomlaEntity<VirtualItem>
    {
        /// <summary>
        /// Name and description are dropped in this stub, while Soomla keeps them on the entity as
        /// Name and Description.
        /// </summary>
        protected VirtualItem(string name, string description, string itemId) : base(itemId)
        {
        }
    }

    public class MarketItem
    {
        public string ProductId;
        public string MarketPriceAndCurrency;

        public MarketItem(string productId, double price)
        {
            ProductId = productId;
            // Built from the price here, e.g. 0.99 gives "$0.99" whatever the locale, whereas
            // Soomla fills this from the market's own price text.
            MarketPriceAndCurrency = "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }

    public abstract class PurchaseType
    {
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public MarketItem MarketItem;

        public PurchaseWithMarket(string productId, double price)
        {
            MarketItem = new MarketItem(productId, price);
        }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;

        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
        }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class VirtualCurrency
    {
    }

    public class VirtualCurrencyPack
    {
    }

    public class VirtualCategory
    {
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized;
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static Action<PurchasableVirtualItem> OnMarketRefund;
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<List<MarketItem>> OnMarketItemsRefreshFinished;
    }

    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets storeAssets)
        {
            if (StoreEvents.OnSoomlaStoreInitialized != null)
                StoreEvents.OnSoomlaStoreInitialized();

            List<MarketItem> listItems = new List<MarketItem>();
            foreach (VirtualGood good in storeAssets.GetGoods())
            {
                PurchaseWithMarket purchase = good.PurchaseType as PurchaseWithMarket;
                if (purchase != null)
                    listItems.Add(purchase.MarketItem);
            }
            if (StoreEvents.OnMarketItemsRefreshFinished != null)
                StoreEvents.OnMarketItemsRefreshFinished(listItems);
        }

        // Unpaid: the purchase is never completed.
        public static void BuyMarketItem(string productId, string payload)
        {
        }

        // Unpaid: nothing to restore.
        public static void RestoreTransactions()
        {
        }
    }
}
