/*
 * Test helper: a fresh engine and SDK state, then the example's own start and commands.
 */
using System;
using GoogleMobileAds.Api;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    // Starts the game as the example does, after setUp has set the device (platform, input...).
    public static string Start(Action setUp = null)
    {
        PlayerLoop.Reset();
        StoreEvents.OnSoomlaStoreInitialized = null;
        StoreEvents.OnGoodBalanceChanged = null;
        StoreEvents.OnMarketRefund = null;
        StoreEvents.OnMarketPurchase = null;
        StoreEvents.OnMarketItemsRefreshFinished = null;
        BannerView.current = null;
        if (setUp != null)
            setUp();
        return Host.Start();
    }

    // Runs each command in turn and returns the screen after the last.
    public static string Run(params string[] listCommands)
    {
        string sScreen = string.Empty;
        foreach (string sCommand in listCommands)
            sScreen = Host.Run(sCommand);
        return sScreen;
    }

    // The menu's first level, flying: plane selected, started, and the coins info closed.
    public static string FlyLevel1()
    {
        Run("click PlayRoom1", "click PlaySlot1", "click BuySelect", "key space", "key", "wait 1");
        return Run("click CoinsInfoContinue");
    }
}
