/*
 * Checks the Menu scene: floors and rooms gated by star totals, the level grid, settings,
 * achievements, the store, banner ads and music. Tests start with Game.Start, sometimes with a
 * setUp that runs before the host starts. Menu writes totals and a floor into UserSettings and
 * reloads the scene so the screen shows them. TempPrefs points PlayerPrefs at a temporary file, so
 * a second Game.Start on that file shows what survives a restart. Purchases are made by calling
 * the StoreEvents purchase handler directly, and results are read from the screen text and
 * PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MenuTests
{
    // Saves these totals and place and rebuilds the menu, as a new visit to it would.
    static string Menu(int iStars, int iCoins = 0, int iFloor = 0)
    {
        UserSettings.instance.iTotalStars = iStars;
        UserSettings.instance.iTotalCoins = iCoins;
        UserSettings.instance.iFloor = iFloor;
        // Saving before the reload means the rebuilt menu and any later PlayerPrefs checks see the
        // same totals.
        UserSettings.SaveSettings();
        Application.LoadLevel("Menu");
        // The short wait returns the screen of the freshly loaded menu.
        return Game.Run("wait 0.1");
    }

    /// <summary>
    /// Unlike the level tests' Count, this takes the screen first and counts only lines equal to
    /// sLine. For example, two "Slot1Star: *" lines give 2.
    /// </summary>
    static int Count(string sScreen, string sLine)
    {
        return sScreen.Split('\n').Count(s => s == sLine);
    }

    /// <summary>
    /// Builds a setUp for Game.Start that switches PlayerPrefs to the file at sPath and loads it
    /// before running any given setUp. Two starts on the same path therefore share saved prefs.
    /// </summary>
    static Action TempPrefs(string sPath, Action setUp = null)
    {
        return () =>
        {
            PlayerPrefs.filePath = sPath;
            PlayerPrefs.Load();
            if (setUp != null)
                setUp();
        };
    }

    [Fact]
    public void MenuOpensOnTheHousesAndSwitchesScreens()
    {
        Game.Start();
        string sScreen = Menu(20, 120, 1);
        // Floor index 1 is shown as Old-Floor 2.
        Assert.Contains("Coins: 120\nStars: 20\nFloor: Old-Floor 2", sScreen);

        sScreen = Game.Run("click HousesBack");
        // Buttons are listed on the [buttons] line. The trailing newline fixes the end of the
        // list, so no extra button can follow.
        Assert.Contains("[buttons] Play Achievements Settings Store Credits ResetUserData\n", sScreen);
        Assert.DoesNotContain("Floor:", sScreen);
        Assert.Contains("[buttons] CreditsBack\n", Game.Run("click Credits"));
        Assert.Contains("MusicCheck", Game.Run("click CreditsBack", "click Settings"));
        sScreen = Game.Run("click SettingsBack", "click Store");
        Assert.Contains("[buttons] BuyFiveStars BuyFifteenStars BuyThirtyStars RestorePurchases StoreBack\n", sScreen);

        sScreen = Game.Run("click StoreBack", "click Play");
        Assert.Contains("Floor: Old-Floor 2", sScreen);
        // On floor 2 only Left is offered, with no Right.
        Assert.Contains("[buttons] HousesBack Left\n", sScreen);
    }

    [Fact]
    public void FloorsAreWalkedWithoutLeftOnTheFirstOrRightOnTheLast()
    {
        // A fresh start opens floor 1, where room 1 is the only room with a Play button.
        Assert.Contains("Floor: Old-Floor 1\nRoom1Stars", Game.Start());
        Assert.Contains("[buttons] HousesBack Right PlayRoom1\n", Game.Run("wait 0.1"));

        string sScreen = Game.Run("click Right");
        // Each room line states the stars it needs: room 5 needs 87 and room 9 needs 186.
        Assert.Contains("Floor: Old-Floor 2\nRoom5Stars: (87 stars)", sScreen);
        Assert.Contains("Room9Stars: (186 stars)", sScreen);
        Assert.Contains("[buttons] HousesBack Left\n", sScreen);

        sScreen = Game.Run("click Left");
        Assert.Contains("Floor: Old-Floor 1", sScreen);
        Assert.DoesNotContain("Old-Floor 2", sScreen);
    }

    [Fact]
    public void RoomsNeedingMoreStarsThanTheTotalAreLocked()
    {
        string sScreen = Game.Start();
        // With 0 stars, room 2 (which needs 14) is locked and has no Play button.
        Assert.Contains("Room2Stars: (14 stars)\nRoom2Locked: Locked", sScreen);
        Assert.DoesNotContain("PlayRoom2", sScreen);

        // Exactly 14 stars opens room 2, so an equal total meets the need; room 3 stays locked.
        sScreen = Menu(14);
        Assert.DoesNotContain("Room2Locked", sScreen);
        Assert.Contains("Room3Locked: Locked", sScreen);
        Assert.Contains("[buttons] HousesBack Right PlayRoom1 PlayRoom2\n", sScreen);
    }

    [Fact]
    public void LevelGridShowsNumbersStarsCoinsAndLocks()
    {
        Game.Start();
        // Level saves are written before the menu is built. In the room behind PlayRoom2, the
        // first level gets 3 of 5 coins and 2 stars, and the second is unlocked.
        new LevelSaveObj(0, 0, 1, 0) { iEarnedCoins = 3, iEarnedStars = 2, iLevelCoinCount = 5 }.SaveLevelSettings();
        new LevelSaveObj(0, 0, 1, 1) { bLocked = false }.SaveLevelSettings();
        Menu(14);

        string sScreen = Game.Run("click PlayRoom2");
        // Room 2's first slot shows level 10 and its ninth shows 18, so numbering continues from
        // room 1's nine levels.
        Assert.Contains("Slot1Level: 10\nSlot1Coins: 3/5", sScreen);
        Assert.Equal(2, Count(sScreen, "Slot1Star: *"));
        // A level never played shows a bare coin count of 0, with no total and no stars.
        Assert.Contains("Slot2Coins: 0\n", sScreen);
        Assert.Equal(0, Count(sScreen, "Slot2Star: *"));
        Assert.Contains("Slot9Level: 18", sScreen);
        Assert.Contains("Slot3Locked: Locked", sScreen);
        Assert.DoesNotContain("Slot2Locked", sScreen);
        // Only unlocked slots get Play buttons, here slots 1 and 2.
        Assert.Contains("[buttons] LevelsBack PlaySlot1 PlaySlot2\n", sScreen);

        sScreen = Game.Run("click LevelsBack");
        Assert.DoesNotContain("Slot1Level", sScreen);
        Assert.Contains("PlayRoom2", sScreen);
    }

    [Theory]
    [InlineData(14, "House000")]
    [InlineData(13, "Menu")]   // the stars fell below the room's need after the menu was built
    public void StartingALevelSavesItAndLoadsTheHouseWhileTheStarsCoverTheRoom(int iStars, string sScene)
    {
        Game.Start();
        new LevelSaveObj(0, 0, 1, 1) { bLocked = false }.SaveLevelSettings();
        Menu(14);
        Game.Run("click PlayRoom2");
        // The stars change after the grid is built, so the check made when the slot is clicked
        // decides whether the house loads.
        UserSettings.instance.iTotalStars = iStars;

        string sScreen = Game.Run("click PlaySlot2");

        Assert.Equal(sScene, Application.loadedLevelName);
        // Room and level are saved whether or not the house loads.
        Assert.Equal(1, PlayerPrefs.GetInt("iRoom", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("iLevel", -1));
        // When sent back, the menu reopens on the houses of floor 1.
        Assert.Equal(sScene == "Menu", sScreen.Contains("Floor: Old-Floor 1"));
    }

    [Fact]
    public void ResetClearsAllProgressAlsoAfterARestart()
    {
        string sPath = Path.GetTempFileName();
        Game.Start(TempPrefs(sPath));
        Game.FlyLevel1();
        Game.Run("hit Coin1", "hit Coin2", "hit FinishPoint", "wait 3", "click NewAchievements", "click NewAchievementNext");
        string sScreen = Game.Run("click FinishMenu");
        // The 2 coins from the flight plus the 25-coin achievement make 27.
        Assert.Contains("Coins: 27\nStars: 3", sScreen);

        sScreen = Game.Run("click HousesBack", "click ResetUserData");
        Assert.Contains("Coins: 0\nStars: 0", sScreen);
        Assert.Contains("Slot2Locked: Locked", Game.Run("click PlayRoom1"));

        // Restarting on the same file shows that the reset was written to the prefs file, not only
        // cleared in memory.
        sScreen = Game.Start(TempPrefs(sPath));
        // The file is deleted only after the second start has loaded it.
        File.Delete(sPath);
        Assert.Contains("Coins: 0\nStars: 0", sScreen);
        sScreen = Game.Run("click PlayRoom1");
        Assert.Contains("Slot2Locked: Locked", sScreen);
        Assert.Contains("[buttons] LevelsBack PlaySlot1\n", sScreen);
    }

    [Fact]
    public void AchievementsListFiltersPagesAndReturns()
    {
        Game.Start();
        Menu(14);

        string sScreen = Game.Run("click HousesBack", "click Achievements");
        // Each row shows the name, the coin reward and, for achievements already met, an unlocked
        // line; 14 stars meets the 10-star one.
        Assert.Contains("Row1: Finish Level 1\nRow1Coins: 25\nRow2:", sScreen);
        Assert.Contains("Row4: Get 10 star\nRow4Coins: 250\nRow4Unlocked: unlocked", sScreen);
        Assert.Contains("[buttons] All OnlyUnlocked OnlyLocked ListNext ListBack\n", sScreen);

        // ListNext moves to the next page, which then also offers ListPrev.
        sScreen = Game.Run("click ListNext");
        Assert.Contains("Row1: Get 975 points on Level : 9", sScreen);
        Assert.Contains("ListPrev ListNext", sScreen);
        Assert.Contains("Row1: Finish Level 1", Game.Run("click ListPrev"));

        // OnlyUnlocked shows the two achievements met at 14 stars, OnlyLocked shows the rest with
        // no unlocked line, and All restores the full list.
        sScreen = Game.Run("click OnlyUnlocked");
        Assert.Contains("OnlyUnlockedSelected: selected", sScreen);
        Assert.Contains("Row1: Get 10 star", sScreen);
        Assert.Contains("Row2: Unlock room 2", sScreen);
        Assert.DoesNotContain("Row3", sScreen);
        sScreen = Game.Run("click OnlyLocked");
        Assert.Contains("Row1: Finish Level 1", sScreen);
        Assert.DoesNotContain("unlocked", sScreen);
        Assert.Contains("Row4: Get 10 star", Game.Run("click All"));

        sScreen = Game.Run("click ListBack");
        Assert.Contains("[buttons] Play Achievements", sScreen);
    }

    [Fact]
    public void SettingsAreSavedAndApplied()
    {
        Game.Start();
        Game.Run("click HousesBack", "click Settings");

        // Each click sets one option. The default device reports no gyroscope, so its label reads
        // Not Available.
        string sScreen = Game.Run("click QualityLow", "click Music", "click InvertUp", "click Touch");

        Assert.Equal(0, PlayerPrefs.GetInt("iQualityLevel", -1));
        // The quality choice is both saved and applied to QualitySettings at once.
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(0, PlayerPrefs.GetInt("bMusic", -1));
        Assert.False(SoundMngr.instance.bPlay);
        Assert.Equal(1, PlayerPrefs.GetInt("bInvertUp", -1));
        Assert.Equal((int)InputCtrl.CtrlTypes.TouchCtrl, PlayerPrefs.GetInt("iCtrlType", -1));
        Assert.Contains("QualityLowCheck: x\nInvertUpCheck: x\nGyroscopeLabel: Gyroscope(Not Available)\nTouchCheck: x\n", sScreen);
    }

    [Theory]
    [InlineData(false, "Gyroscope(Not Available)\nAccelerometerCheck")]
    [InlineData(true, "Gyroscope\nGyroscopeCheck")]
    public void GyroscopeIsOfferedOnlyWhenTheDeviceHasOne(bool bGyro, string sLabel)
    {
        // The gyroscope flag is set before the host starts, so the settings screen sees it.
        Game.Start(() => SystemInfo.supportsGyroscope = bGyro);

        string sScreen = Game.Run("click HousesBack", "click Settings");

        Assert.Contains("GyroscopeLabel: " + sLabel, sScreen);
        // A " Gyroscope " button, spaced inside the button list, appears only when the device has
        // a gyroscope; otherwise the accelerometer is checked.
        Assert.Equal(bGyro, sScreen.Contains(" Gyroscope "));
    }

    [Fact]
    public void PauseScreenControlButtonsSwitchTheFlyingInput()
    {
        Game.Start();
        Game.FlyLevel1();
        Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        // With no mobile setUp, the flight uses mouse control.
        Assert.Equal(InputCtrl.CtrlTypes.Mouse, player.inputCtrl.ctrlType);

        // The pause screen's control buttons change the live Player's input type, not only the
        // saved setting.
        Game.Run("key P", "key", "click Touch");
        Assert.Equal(InputCtrl.CtrlTypes.TouchCtrl, player.inputCtrl.ctrlType);
        Game.Run("click Accelerometer");
        Assert.Equal(InputCtrl.CtrlTypes.Acc, player.inputCtrl.ctrlType);
    }

    [Theory]
    [InlineData("BuyFiveStars", "FiveStars: Buy 5 Stars($0.99) (One Time Only)")]
    [InlineData("BuyFifteenStars", "FifteenStars: Buy 15 Stars($1.99) (One Time Only)")]
    [InlineData("BuyThirtyStars", "ThirtyStars: Buy 30 Stars($2.99) (One Time Only)")]
    [InlineData("RestorePurchases", "Restore: Restore Purchases")]
    public void UnpaidStoreButtonsWaitThreeSecondsAndGrantNothing(string sButton, string sLabel)
    {
        Game.Start();
        Assert.Contains(sLabel, Game.Run("click HousesBack", "click Store"));
        // The text before the colon is the label's element name, for example FiveStars.
        string sName = sLabel.Substring(0, sLabel.IndexOf(':'));

        string sScreen = Game.Run("click " + sButton, "wait 2.5");
        // During the wait the label reads Please Wait and the button is gone from the list.
        Assert.Contains(sName + ": Please Wait", sScreen);
        Assert.DoesNotContain(" " + sButton, sScreen);

        // After three seconds in all, the label and button are back and no stars have been added.
        sScreen = Game.Run("wait 0.5");
        Assert.Contains(sLabel, sScreen);
        Assert.Contains(" " + sButton, sScreen);
        Assert.Contains("Stars: 0", sScreen);
        Assert.Equal(0, UserSettings.instance.iTotalStars);
    }

    [Fact]
    public void PurchaseAddsStarsOnceMarksTheGoodAndEndsTheAds()
    {
        Game.Start(() =>
        {
            Application.platform = RuntimePlatform.Android;
            new LevelSaveObj(0, 0, 0, 1) { bLocked = false }.SaveLevelSettings();
        });
        // On Android, with the second level open, the store shows a banner.
        Assert.Contains("[banner ad]", Game.Run("click HousesBack", "click Store"));

        // Calls the store's purchase handler directly with the one-time five-star good.
        StoreEvents.OnMarketPurchase(VallanorStoreAssets.vgFiveStarOneTime, "", new Dictionary<string, string>());
        string sScreen = Game.Run("wait 0.1");

        Assert.Contains("Stars: 5\n", sScreen);
        Assert.Equal(5, PlayerPrefs.GetInt("iTotalStars", 0));
        Assert.Contains("FiveStars: Buy 5 Stars($0.99) (Already Purchased)", sScreen);
        // The bought one-time good loses its button, while the other buttons remain.
        Assert.Contains("[buttons] BuyFifteenStars BuyThirtyStars RestorePurchases StoreBack\n", sScreen);
        Assert.DoesNotContain("[banner ad]", sScreen);
        // The banner stays off after the menu is rebuilt as well.
        Assert.DoesNotContain("[banner ad]", Menu(5));
    }

    [Theory]
    [InlineData(0, "(Already Purchased)")]
    [InlineData(1, "(One Time Only)")]   // a tampered key reads as not purchased
    public void PurchaseIsKeptOverARestartUnlessTampered(int iTamper, string sState)
    {
        string sPath = Path.GetTempFileName();
        Game.Start(TempPrefs(sPath));
        StoreEvents.OnMarketPurchase(VallanorStoreAssets.vgFiveStarOneTime, "", new Dictionary<string, string>());
        // With iTamper 1 the stored purchase value is raised by one and must read as not purchased
        // after the restart. With 0 it is rewritten unchanged.
        PlayerPrefs.SetInt("five_star_one_time_id3", PlayerPrefs.GetInt("five_star_one_time_id3", 0) + iTamper);
        Game.Run("wait 0.1");

        Game.Start(TempPrefs(sPath));
        File.Delete(sPath);
        string sScreen = Game.Run("click HousesBack", "click Store");

        Assert.Contains("FiveStars: Buy 5 Stars($0.99) " + sState, sScreen);
        Assert.Equal(iTamper == 1, sScreen.Contains(" BuyFiveStars "));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, false, false)]
    [InlineData(RuntimePlatform.Android, true, true)]
    [InlineData(RuntimePlatform.IPhonePlayer, true, true)]
    [InlineData(RuntimePlatform.LinuxPlayer, true, false)]
    public void BannerShowsInTheMenuOnceTheSecondLevelIsOpen(RuntimePlatform platform, bool bSecondOpen, bool bShown)
    {
        string sScreen = Game.Start(() =>
        {
            Application.platform = platform;
            new LevelSaveObj(0, 0, 0, 1) { bLocked = !bSecondOpen }.SaveLevelSettings();
        });

        // A banner view exists on each platform in the data except Linux. It is shown only when
        // the second level is also open.
        Assert.Equal(platform != RuntimePlatform.LinuxPlayer, BannerView.current != null);
        Assert.Equal(bShown, sScreen.Contains("[banner ad]"));
    }

    [Fact]
    public void BannerHidesOnResetAndInFlightAndShowsOnTheCrashScreen()
    {
        Game.Start(() =>
        {
            Application.platform = RuntimePlatform.Android;
            new LevelSaveObj(0, 0, 0, 1) { bLocked = false }.SaveLevelSettings();
        });

        // The banner is absent after a reset and during flight, and it reappears under the crash
        // text.
        Assert.DoesNotContain("[banner ad]", Game.Run("click HousesBack", "click ResetUserData"));
        Assert.DoesNotContain("[banner ad]", Game.FlyLevel1());
        Assert.Contains("CrushedInfo: oppss:(\n[banner ad]", Game.Run("hit Wall"));
    }

    [Fact]
    public void MusicTracksPlayInTurnUntilStopped()
    {
        Game.Start();
        SoundMngr sound = SoundMngr.instance;
        // The first track is playing from the start.
        Assert.True(sound.listClips[0].isPlaying);

        Game.Run("wait 3.5");
        // Once track 0 is stopped, track 1 must be playing by the end of the next wait.
        sound.listClips[0].Stop();
        Game.Run("wait 6");
        Assert.True(sound.listClips[1].isPlaying);

        Game.Run("click HousesBack", "click Settings", "click Music");
        Assert.False(sound.bPlay);
        // Turning music off clears bPlay and stops every clip.
        Assert.DoesNotContain(sound.listClips, clip => clip.isPlaying);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CoinSoundPlaysOnlyWithMusicOn(bool bMusic)
    {
        Game.Start();
        if (!bMusic)
            Game.Run("click HousesBack", "click Settings", "click Music", "click SettingsBack", "click Play");
        Game.FlyLevel1();

        Game.Run("hit Coin1");

        // The coin sound plays only while music is on.
        Assert.Equal(bMusic, SoundMngr.instance.audioCoin.isPlaying);
    }
}
