/*
 * Describes the in-app catalogue for the Soomla store module. It offers three lifetime goods named
 * 5, 15 and 30 Stars, each bought through the market. The catalogue has no currencies, no currency
 * packs and no categories. VallanorStoreMngr passes an instance to SoomlaStore.Initialize and uses
 * the static goods and product id constants to match purchases.
 */
using UnityEngine;
using Soomla.Store;

public class VallanorStoreAssets : IStoreAssets
{
    /// <summary>
    /// Market product ids, which VallanorStoreMngr matches against MarketItem.ProductId. The _id
    /// constants hold the item ids that are also passed as literals below.
    /// </summary>
    public const string five_star_one_time = "five_star_one_time";
    public const string five_star_one_time_id = "five_star_one_time_id";
    public const string fifteen_star_one_time = "fifteen_star_one_time";
    public const string fifteen_star_one_time_id = "fifteen_star_one_time_id";
    public const string thirty_star_one_time = "thirty_star_one_time";
    public const string thirty_star_one_time_id = "thirty_star_one_time_id";

    /// <summary>
    /// Each good is a LifetimeVG, so it is bought once and kept. This one is priced at 0.99 through
    /// the market product five_star_one_time.
    /// </summary>
    public static VirtualGood vgFiveStarOneTime = new LifetimeVG(
            "5 Stars",                                      // name
            "One Time Only",                                // description
            "five_star_one_time_id",                        // item id
            new PurchaseWithMarket(five_star_one_time, 0.99)  // the way this virtual good is purchased
    );

    public static VirtualGood vgFifteenStarOneTime = new LifetimeVG(
            "15 Stars",                                     // name
            "One Time Only",                                // description
            "fifteen_star_one_time_id",                     // item id
            new PurchaseWithMarket(fifteen_star_one_time, 1.99)  // the way this virtual good is purchased
    );

    public static VirtualGood vgThirtyStarOneTime = new LifetimeVG(
            "30 Stars",                                     // name
            "One Time Only",                                // description
            "thirty_star_one_time_id",                      // item id
            new PurchaseWithMarket(thirty_star_one_time, 2.99)  // the way this virtual good is purchased
    );

    public int GetVersion()
    {
        // Returns a fixed version number for this asset set.
        return 1;
    }
    public VirtualCurrency[] GetCurrencies()
    {
        // The unused categories come back as empty arrays rather than null.
        return new VirtualCurrency[0];
    }
    public VirtualGood[] GetGoods() {
        return new VirtualGood[] { vgFiveStarOneTime, vgFifteenStarOneTime, vgThirtyStarOneTime };
    }
    public VirtualCurrencyPack[] GetCurrencyPacks()
    {
        return new VirtualCurrencyPack[0];
    }
    public VirtualCategory[] GetCategories()
    {
        return new VirtualCategory[0];
    }
}
