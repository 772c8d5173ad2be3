/*
 * The scenes, built in code as Unity would load them: the first scene, Menu and House000, with
 * every field, tag and list that the scripts look up, and every button wired to its handler.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void BuildFirst()
    {
        new GameObject("UserSettings").AddComponent<UserSettings>();

        GameObject goSound = new GameObject("SoundMngr");
        goSound.AddComponent<SoundMngr>();
        // SoundMngr carries two AudioSources, and its CoinSound child a third under its own tag.
        goSound.AddComponent<AudioSource>();
        goSound.AddComponent<AudioSource>();
        GameObject goCoinSound = Panel("CoinSound", goSound);
        goCoinSound.tag = "CoinSound";
        goCoinSound.AddComponent<AudioSource>();

        GameObject goAds = new GameObject("VallanorAdMngr");
        goAds.tag = "VallanorAdMngr";
        VallanorAdMngr adMngr = goAds.AddComponent<VallanorAdMngr>();

        GameObject goStore = new GameObject("VallanorStoreMngr");
        goStore.tag = "VallanorStoreMngr";
        // The store gets the ad manager made above, so the ad object must be built first.
        goStore.AddComponent<VallanorStoreMngr>().vallanorAdMngr = adMngr;

        new GameObject("QualityMngr").AddComponent<QualityMngr>();
    }

    /// <summary>
    /// Builds the Menu scene. The LevelMngr made here is read at once for house, floor and room
    /// counts, so the houses screen matches the layout it reports.
    /// </summary>
    public static void BuildMenu()
    {
        GameObject goLevels = new GameObject("LevelMngr");
        // Tagged Player on its own object, so AchievementMngr.InitMngr finds this LevelMngr in the
        // menu just as it finds the player's in House000.
        goLevels.tag = "Player";
        LevelMngr lvlMngr = goLevels.AddComponent<LevelMngr>();

        GameObject goRoot = new GameObject("Menu");
        // The Menu root is tagged HouseMngr and carries MenuHouseMngr, which the buttons on every
        // screen below call into.
        goRoot.tag = "HouseMngr";
        MenuHouseMngr mngr = goRoot.AddComponent<MenuHouseMngr>();
        mngr.txCoinsTotal = Label("Coins", goRoot, "0");
        mngr.txStarsTotal = Label("Stars", goRoot, "0");

        mngr.goMenuMain = Panel("MainScreen", goRoot);
        Btn("Play", mngr.goMenuMain, () => mngr.BtnMainPlayClick(0));
        Btn("Achievements", mngr.goMenuMain, mngr.BtnAchievementsClick);
        // These lambdas read mngr.goMenuSettings and mngr.goMenuStore at click time; both are
        // assigned only further down, so reading them now would give null.
        Btn("Settings", mngr.goMenuMain, () => mngr.BtnMenuItemClick(mngr.goMenuSettings));
        Btn("Store", mngr.goMenuMain, () => mngr.BtnMenuItemClick(mngr.goMenuStore));
        Btn("Credits", mngr.goMenuMain, mngr.BtnMenuCreditsClick);
        Btn("ResetUserData", mngr.goMenuMain, mngr.BtnResetUserDataClick);

        mngr.goMenuHouses = Panel("HousesScreen", goRoot);
        Btn("HousesBack", mngr.goMenuHouses, mngr.BtnHousesBackClick);
        mngr.goButtonLeft = Btn("Left", mngr.goMenuHouses, mngr.BtnLeftClick).gameObject;
        mngr.goButtonRight = Btn("Right", mngr.goMenuHouses, mngr.BtnRightClick).gameObject;
        mngr.houseList = new List<Canvas>();
        // One Floor panel per floor of each house, in house-then-floor order: houses with 2 and 1
        // floors give houseList three Canvases. All the panels share the name Floor.
        for (int iHouse = 0; iHouse < lvlMngr.GetHouseCount(); iHouse++)
        {
            for (int iFloor = 0; iFloor < lvlMngr.GetFloorCount(iHouse); iFloor++)
            {
                GameObject goFloor = Panel("Floor", mngr.goMenuHouses);
                mngr.houseList.Add(goFloor.AddComponent<Canvas>());
                goFloor.AddComponent<Text>().text = lvlMngr.GetHouseName(iHouse, iFloor);
                MenuHouse menuHouse = goFloor.AddComponent<MenuHouse>();
                menuHouse.iHouse = iHouse;
                menuHouse.iFloor = iFloor;
                menuHouse.listBtnPlay = new List<Button>();
                menuHouse.listLockedText = new List<Text>();
                menuHouse.listLocked = new List<GameObject>();
                for (int iRoom = 0; iRoom < lvlMngr.GetRoomCount(iHouse, iFloor); iRoom++)
                {
                    // A for loop's variable is shared by every iteration's lambda, so the copy
                    // gives each button its own room index; without it all buttons would see the
                    // final count.
                    int iRoomIndex = iRoom;
                    // Names use the room number from LevelMngr, not the loop index.
                    string sRoom = "Room" + lvlMngr.GetRoomNo(iHouse, iFloor, iRoom);
                    menuHouse.listLockedText.Add(Label(sRoom + "Stars", goFloor, string.Empty));
                    menuHouse.listLocked.Add(Label(sRoom + "Locked", goFloor, "Locked").gameObject);
                    // The handler gets only the room index within its floor.
                    menuHouse.listBtnPlay.Add(Btn("Play" + sRoom, goFloor, () => mngr.BtnRoomPlayClick(iRoomIndex)));
                }
            }
        }

        mngr.goMenuLevels = Panel("LevelsScreen", goRoot);
        Btn("LevelsBack", mngr.goMenuLevels, mngr.BtnLevelsBackClick);
        mngr.listLvlNo = new List<Text>();
        mngr.listEarnedCoins = new List<Text>();
        mngr.listStars = new List<GameObject>();
        mngr.listLvlBtn = new List<GameObject>();
        mngr.listLvlLocked = new List<GameObject>();
        // There are nine fixed level slots. Each adds three stars to one flat listStars, so slot
        // i's stars sit at 3i to 3i+2: the second slot has 3, 4 and 5.
        for (int i = 0; i < 9; i++)
        {
            // Copied for the same closure reason as iRoomIndex.
            int iLevel = i;
            string sSlot = "Slot" + (i + 1);
            mngr.listLvlNo.Add(Label(sSlot + "Level", mngr.goMenuLevels, string.Empty));
            mngr.listEarnedCoins.Add(Label(sSlot + "Coins", mngr.goMenuLevels, string.Empty));
            for (int iStar = 0; iStar < 3; iStar++)
                mngr.listStars.Add(Label(sSlot + "Star", mngr.goMenuLevels, "*").gameObject);
            mngr.listLvlLocked.Add(Label(sSlot + "Locked", mngr.goMenuLevels, "Locked").gameObject);
            mngr.listLvlBtn.Add(Btn("Play" + sSlot, mngr.goMenuLevels, () => mngr.BtnLoadLevelClick(iLevel)).gameObject);
        }

        mngr.goMenuLoading = Panel("LoadingScreen", goRoot);
        // The loading screen is a panel with one label and no button.
        Label("Loading", mngr.goMenuLoading, "Loading...");

        mngr.goMenuCredits = Panel("CreditsScreen", goRoot);
        Label("Credits", mngr.goMenuCredits, "A paper plane flown through the rooms of a house.");
        Btn("CreditsBack", mngr.goMenuCredits, mngr.BtnCreditsBackClick);

        // Here the achievement screen is a child of Menu, and only its GameObject is kept.
        mngr.goMenuAchievments = BuildAchievements(goRoot).gameObject;
        mngr.goMenuSettings = BuildSettings(goRoot, () => mngr.BtnMenuItemBackClick(mngr.goMenuSettings));

        mngr.goMenuStore = Panel("StoreScreen", goRoot);
        // Tagged StoreScr so the store screen can be found by tag.
        mngr.goMenuStore.tag = "StoreScr";
        StoreScr storeScr = mngr.goMenuStore.AddComponent<StoreScr>();
        storeScr.btnFiveStar = Btn("BuyFiveStars", mngr.goMenuStore, storeScr.BtnBuyFiveStarsClick);
        // Each label is a child of its button and is named differently from it.
        storeScr.txBtnFiveStar = Label("FiveStars", storeScr.btnFiveStar.gameObject, "Buy 5 Stars");
        storeScr.btnFifteenStar = Btn("BuyFifteenStars", mngr.goMenuStore, storeScr.BtnBuyFifteenStarsClick);
        storeScr.txBtnFifteenStar = Label("FifteenStars", storeScr.btnFifteenStar.gameObject, "Buy 15 Stars");
        storeScr.btnThirtyStar = Btn("BuyThirtyStars", mngr.goMenuStore, storeScr.BtnBuyThirtyStarsClick);
        storeScr.txBtnThirtyStar = Label("ThirtyStars", storeScr.btnThirtyStar.gameObject, "Buy 30 Stars");
        storeScr.btnRestore = Btn("RestorePurchases", mngr.goMenuStore, storeScr.BtnRestorePurchasesClick);
        storeScr.txBtnRestore = Label("Restore", storeScr.btnRestore.gameObject, "Restore Purchases");
        Btn("StoreBack", mngr.goMenuStore, () => mngr.BtnMenuItemBackClick(mngr.goMenuStore));
    }

    // The achievement popup and the paged list, shared by Menu and the finish screen.
    static AchievementMngr BuildAchievements(GameObject goParent)
    {
        // The popup and the list hang under one root; a null parent makes that root a scene-root
        // object.
        GameObject goRoot = Panel("AchievementsScreen", goParent);
        AchievementMngr achMngr = goRoot.AddComponent<AchievementMngr>();

        achMngr.goNewAch = Panel("NewAchievement", goRoot);
        achMngr.txAchievementString = Label("NewAchievementText", achMngr.goNewAch, string.Empty);
        achMngr.txCoinCount = Label("NewAchievementCoins", achMngr.goNewAch, string.Empty);
        Btn("NewAchievementNext", achMngr.goNewAch, achMngr.NewAchivementNextBtnClick);

        achMngr.goListAch = Panel("AchievementList", goRoot);
        Btn("All", achMngr.goListAch, achMngr.BtnAllClick);
        achMngr.imgAll = Mark("AllSelected", achMngr.goListAch, "selected").GetComponent<Image>();
        Btn("OnlyUnlocked", achMngr.goListAch, achMngr.BtnOnlyUnlockedClick);
        achMngr.imgUnlocked = Mark("OnlyUnlockedSelected", achMngr.goListAch, "selected").GetComponent<Image>();
        Btn("OnlyLocked", achMngr.goListAch, achMngr.BtnOnlyLockedClick);
        achMngr.imgLocked = Mark("OnlyLockedSelected", achMngr.goListAch, "selected").GetComponent<Image>();
        achMngr.listAchObj = new List<AchListObj>();
        // Five rows form one page; AchievementMngr pages by listAchObj.Count, so a sixth row here
        // would make pages of six.
        for (int i = 1; i <= 5; i++)
        {
            AchListObj row = Panel("Row" + i, achMngr.goListAch).AddComponent<AchListObj>();
            // The row's text label takes the row's own name, so Screen prints it as Row1 to Row5.
            row.txUserInfo = Label("Row" + i, row.gameObject, string.Empty);
            row.txCoins = Label("Row" + i + "Coins", row.gameObject, string.Empty);
            row.imgUnlocked = Mark("Row" + i + "Unlocked", row.gameObject, "unlocked").GetComponent<Image>();
            achMngr.listAchObj.Add(row);
        }
        // ShowList shows or hides these two for each page.
        achMngr.btnListPrev = Btn("ListPrev", achMngr.goListAch, achMngr.BtnListPrevClick);
        achMngr.btnListNext = Btn("ListNext", achMngr.goListAch, achMngr.BtnListNextClick);
        Btn("ListBack", achMngr.goListAch, achMngr.ListBackBtnClick);
        return achMngr;
    }

    // The settings screen; back is null where the screen has no way back (the pause screen).
    static GameObject BuildSettings(GameObject goParent, UnityAction back)
    {
        // The settings screen is built into both Menu and the pause screen, with the same object
        // names in both.
        GameObject goRoot = Panel("SettingsScreen", goParent);
        SettingsScr scr = goRoot.AddComponent<SettingsScr>();
        // The quality buttons pass levels 0, 1 and 2, and each has a check mark beside it.
        Btn("QualityLow", goRoot, () => scr.BtnSetQualityLevel(0));
        scr.goImgQuaLowCheck = Mark("QualityLowCheck", goRoot, "x");
        Btn("QualityNormal", goRoot, () => scr.BtnSetQualityLevel(1));
        scr.goImgQuaNormalCheck = Mark("QualityNormalCheck", goRoot, "x");
        Btn("QualityHigh", goRoot, () => scr.BtnSetQualityLevel(2));
        scr.goImgQuaHighCheck = Mark("QualityHighCheck", goRoot, "x");
        Btn("Music", goRoot, scr.BtnSoundClick);
        scr.goImgSoundCheck = Mark("MusicCheck", goRoot, "x");
        Btn("InvertUp", goRoot, scr.BtnInvertUpClick);
        scr.goImgInvertUpCheck = Mark("InvertUpCheck", goRoot, "x");
        // The three control-type buttons and their checks sit under one ControlType object, so
        // hiding it hides all of them.
        scr.goControlType = Panel("ControlType", goRoot);
        scr.btnGyro = Btn("Gyroscope", scr.goControlType, scr.BtnCtrlGyroClick);
        // Gyroscope alone keeps its Button and label in scr.
        scr.txGyro = Label("GyroscopeLabel", scr.btnGyro.gameObject, "Gyroscope");
        scr.goImgGyroCheck = Mark("GyroscopeCheck", scr.goControlType, "x");
        Btn("Accelerometer", scr.goControlType, scr.BtnCtrlAccClick);
        scr.goImgAccCheck = Mark("AccelerometerCheck", scr.goControlType, "x");
        Btn("Touch", scr.goControlType, scr.BtnCtrlTouchClick);
        scr.goImgTouchCheck = Mark("TouchCheck", scr.goControlType, "x");
        if (back != null)
            Btn("SettingsBack", goRoot, back);
        return goRoot;
    }

    static GameObject Panel(string sName, GameObject goParent)
    {
        GameObject go = new GameObject(sName);
        // Without a parent the object stays at the scene root.
        if (goParent != null)
            go.transform.parent = goParent.transform;
        return go;
    }

    static Text Label(string sName, GameObject goParent, string sText)
    {
        Text tx = Panel(sName, goParent).AddComponent<Text>();
        tx.text = sText;
        return tx;
    }

    // An image (a check mark or a marker) that reads sText on the screen.
    static GameObject Mark(string sName, GameObject goParent, string sText)
    {
        GameObject go = Label(sName, goParent, sText).gameObject;
        // The Image is added beside the Text, so the mark's text still shows in Screen output.
        go.AddComponent<Image>();
        return go;
    }

    static Button Btn(string sName, GameObject goParent, UnityAction action)
    {
        Button btn = Panel(sName, goParent).AddComponent<Button>();
        // Btn returns the Button so callers can keep it or reach its gameObject.
        btn.onClick.AddListener(action);
        return btn;
    }
}
