/*
 * Drives the House000 level scene through Game's text commands and checks the screen text,
 * PlayerPrefs and the plane's physics after each step. Most tests begin with Game.Start, which
 * resets the engine and store state. They then either walk the menu to a level or call Open, which
 * writes totals straight into UserSettings and loads House000. The tests share static engine state
 * such as PlayerPrefs, Input and the loaded scene, and the assembly turns off parallel test runs.
 * Screens are plain text, so assertions match label lines, button lists and counts of lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Looks the plane up by tag on every call, so after a scene reload it finds the new plane
    /// rather than keeping an old one.
    /// </summary>
    static PaperFly Plane()
    {
        return GameObject.FindGameObjectWithTag("PaperFly").GetComponent<PaperFly>();
    }

    /// <summary>
    /// Counts lines that begin with sText rather than lines containing it, so "SpeedStar" does not
    /// also count the "WindSpeedStar" lines. For example, four SpeedStar lines and one
    /// WindSpeedStar line give 4 and 1.
    /// </summary>
    static int Count(string sText, string sScreen)
    {
        return sScreen.Split('\n').Count(sLine => sLine.StartsWith(sText));
    }

    // Saves the totals and opens House000 on that level (house 0), as the menu would.
    static string Open(int iFloor, int iRoom, int iLevel, int iCoins, int iStars)
    {
        UserSettings userSettings = UserSettings.instance;
        userSettings.iFloor = iFloor;
        userSettings.iRoom = iRoom;
        userSettings.iLevel = iLevel;
        userSettings.iTotalCoins = iCoins;
        userSettings.iTotalStars = iStars;
        // Saving before the load keeps the stored prefs in line with the chosen place and totals,
        // which later assertions read back through PlayerPrefs.
        UserSettings.SaveSettings();
        Application.LoadLevel("House000");
        // Loading returns no screen of its own; the short wait advances the game and returns the
        // screen of the new scene.
        return Game.Run("wait 0.1");
    }

    // Level 2 on the free plane 0, finished with iCoins coins.
    static string FinishLevel2(int iCoins)
    {
        // Prev steps from the plane offered first back to plane 0, whose price the prev/next test
        // shows as 0. BuySelect then picks it, a key press starts the flight, and the wait gets it
        // moving.
        Game.Run("click Prev", "click BuySelect", "key Space", "key", "wait 0.5");
        // Coins are named from Coin1 upward, so iCoins 0 hits none and iCoins 3 hits Coin1 to
        // Coin3.
        for (int i = 1; i <= iCoins; i++)
            Game.Run("hit Coin" + i);
        // Callers read the finish screen, which they expect three seconds after the finish point
        // is hit.
        return Game.Run("hit FinishPoint", "wait 3");
    }

    // A mobile device with control iCtrl; a touch at (fX, fY) starts level 1.
    static string FlyOnMobile(int iCtrl, float fX, float fY)
    {
        // Game.Start runs this lambda after its reset and before the host starts, so the platform,
        // gyroscope support and saved control type are already set when the game starts.
        Game.Start(() =>
        {
            Application.platform = RuntimePlatform.Android;
            SystemInfo.supportsGyroscope = true;
            PlayerPrefs.SetInt("iCtrlType", iCtrl);
        });
        string sScreen = Game.Run("click PlayRoom1", "click PlaySlot1", "click BuySelect");
        // On a mobile platform the flight waits for a tap instead of a key, and this is checked
        // before any touch is given.
        Assert.Contains("Tap Screen To Start", sScreen);
        // Sets one touch in the Began phase at the given point. The joystick tests place it at
        // 210,130, to the right of the joystick's centre.
        Input.touches = new[] { new Touch { position = new Vector2(fX, fY), phase = TouchPhase.Began } };
        return Game.Run("wait 1.5");
    }

    /// <summary>
    /// Each row pairs a star total with the room it opens and with the model and marker expected
    /// there. With 38 stars, room 3 uses small markers every 7.5 instead of every 20.
    /// </summary>
    [Theory]
    [InlineData(0, "PlayRoom1", "1(Clone)", "PathMarker(Clone)", 20f)]
    [InlineData(38, "PlayRoom3", "19(Clone)", "PathMarkerSmall(Clone)", 7.5f)]
    public void LevelSetUpMarksThePathPlacesThePlayerAndShowsPlaneSelection(int iStars, string sRoom, string sModel, string sMarker, float fDist)
    {
        Game.Start();
        UserSettings.instance.iTotalStars = iStars;
        UserSettings.SaveSettings();
        Application.LoadLevel("Menu");
        string sScreen = Game.Run("wait 0.1", "click " + sRoom, "click PlaySlot1");

        float fLength = GameObject.Find("GreenPath").GetComponent<VallanorBezierPath>().fPathLength;
        Transform[] listAll = Object.FindObjectsOfType<Transform>();
        Assert.True(fLength > 200f);
        // Markers are expected every fDist along the path after its first 20 units, rounded up.
        // For example, a path 230 long with fDist 20 gives ceil(210 / 20) = 11 markers.
        Assert.Equal((int)System.Math.Ceiling((fLength - 20f) / fDist), listAll.Count(t => t.name == sMarker));
        // No marker of the other prefab may appear, so the two marker kinds never mix in one
        // scene.
        Assert.DoesNotContain(listAll, t => t.name.StartsWith("PathMarker") && t.name != sMarker);
        Assert.NotNull(GameObject.Find(sModel));
        // The flight has not begun, so the player must sit exactly on PlayerStartPoint.
        Assert.Equal(GameObject.Find("PlayerStartPoint").transform.position, GameObject.Find("Player").transform.position);
        Assert.Contains("Price:", sScreen);
        // Plane selection is showing its price line, and no info text has appeared yet.
        Assert.DoesNotContain("InfoText", sScreen);
    }

    [Fact]
    public void PlaneSelectionOffersTheRecommendedPlaneBuysItAndStarts()
    {
        Game.Start();
        // Open's arguments are floor 0, room 0, level 1, coins and stars. With 299 coins, one
        // short of the 300 price, MoreCoins appears in place of BuySelect.
        string sScreen = Open(0, 0, 1, 299, 0);
        Assert.Contains("Price: 300", sScreen);
        Assert.Contains("MoreCoins", sScreen);
        Assert.DoesNotContain("BuySelect", sScreen);

        sScreen = Open(0, 0, 1, 310, 0);
        Assert.Contains("BuySelectLabel: Buy", sScreen);
        Assert.DoesNotContain("MoreCoins", sScreen);
        sScreen = Game.Run("click BuySelect");
        Assert.Contains("BuySelectLabel: Select", sScreen);
        // 310 − 300 leaves 10 coins, both on screen and in the saved prefs.
        Assert.Contains("Coins: 10", sScreen);
        Assert.Equal(10, PlayerPrefs.GetInt("iTotalCoins", -1));

        sScreen = Game.Run("click BuySelect");
        // A second BuySelect on the bought plane starts the level, shown as Level 2 for level
        // index 1, and saves model 1.
        Assert.Contains("Level 2", sScreen);
        Assert.Equal(1, PlayerPrefs.GetInt("iModel", -1));
    }

    [Fact]
    public void PrevAndNextShowEachPlaneAndTheSensitivityIsSavedPerPlane()
    {
        Game.Start();
        Open(0, 0, 1, 0, 0);
        // Sensitivity is saved per plane under "fSensivity_" plus the plane index; here that is
        // plane 1, the plane shown first.
        string sScreen = Game.Run("set Sensitivity 4");
        Assert.Equal(4f, PlayerPrefs.GetFloat("fSensivity_1", 0f));

        sScreen = Game.Run("click Prev");
        Assert.Contains("Price: 0", sScreen);
        Assert.Contains("WindSeconds: 10 sec.", sScreen);
        // Plane 0 keeps its own 2.5, so the 4 set on plane 1 did not carry over.
        Assert.Contains("Sensitivity=2.5", sScreen);
        // There is no Prev on the first plane, and further down there is no Next on the last
        // plane.
        Assert.DoesNotContain("Prev", sScreen);

        sScreen = Game.Run("click Next", "click Next");
        Assert.Contains("Price: 800", sScreen);
        Assert.Contains("WindSeconds: 14 sec.", sScreen);
        Assert.Equal(4, Count("SpeedStar", sScreen));
        Assert.Equal(1, Count("WindSpeedStar", sScreen));
        Assert.DoesNotContain("Next", sScreen);

        sScreen = Game.Run("click Prev");
        // Back on plane 1, the saved 4 is read again.
        Assert.Contains("Sensitivity=4", sScreen);
        Game.Run("click InvertUp");
        Assert.Equal(1, PlayerPrefs.GetInt("bInvertUp", 0));
        Game.Run("click Menu");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void AnUnlockedAlternativeOpensInsteadAndATamperedUnlockReadsLocked()
    {
        Game.Start();
        // 1100 coins buys plane 1 for 300 and then plane 2 for 800, leaving exactly 0.
        Open(0, 0, 1, 1100, 0);
        Game.Run("click BuySelect", "click Next", "click BuySelect");
        Assert.Equal(0, PlayerPrefs.GetInt("iTotalCoins", -1));

        // Reopening with no coins shows the bought plane 2, ready to Select, instead of the plane
        // 1 offered first.
        string sScreen = Open(0, 0, 1, 0, 0);
        Assert.Contains("Price: 800", sScreen);
        Assert.Contains("BuySelectLabel: Select", sScreen);

        // Adding 1 to each stored unlock value makes both planes read as locked again. The screen
        // then falls back to plane 1 at 300, with MoreCoins.
        PlayerPrefs.SetInt("iPlaneLocked_2", PlayerPrefs.GetInt("iPlaneLocked_2", 0) + 1);
        PlayerPrefs.SetInt("iPlaneLocked_1", PlayerPrefs.GetInt("iPlaneLocked_1", 0) + 1);
        sScreen = Open(0, 0, 1, 0, 0);
        Assert.Contains("Price: 300", sScreen);
        Assert.Contains("MoreCoins", sScreen);
    }

    [Fact]
    public void FlightStartsOnAKeyFliesTurnsBlowsWindAndTheCameraFollows()
    {
        Game.Start();
        // The menu path to room 1, slot 1 reaches level 1, which waits for a key press.
        string sScreen = Game.Run("click PlayRoom1", "click PlaySlot1", "click BuySelect", "wait 1");
        Assert.Contains("LevelNo: Level 1", sScreen);
        Assert.Contains("Press Any Key To Start", sScreen);
        // Before the start the plane is still at z 0.
        Assert.Equal(0f, Plane().transform.position.z);

        sScreen = Game.Run("key Space", "key", "wait 1", "click CoinsInfoContinue");
        // After about a second of flight the timer reads 97 and the wind bar reads 5.0 of 10.
        Assert.Contains("RemSec: 97", sScreen);
        Assert.Contains("CoinCount: 0/5", sScreen);
        Assert.Contains("WindTime: 5.0/10", sScreen);
        Transform tCam = Camera.main.transform;
        Vector3 vPlane = Plane().transform.position;
        Assert.True(vPlane.z > 5f);
        // Without W held, the plane's speed is 7.5 to two decimal places.
        Assert.Equal(7.5f, Plane().rigidbody.velocity.magnitude, 2);
        // The camera must stay within 1.5 of CamPoint, and its forward must lie within 0.15 of the
        // direction to the plane.
        Assert.True(Vector3.Distance(tCam.position, GameObject.FindGameObjectWithTag("CamPoint").transform.position) < 1.5f);
        Assert.True(Vector3.Distance(tCam.forward, (vPlane - tCam.position).normalized) < 0.15f);

        // Holding W uses up wind, taking the bar from 5.0 to 4.0 over 0.75 s, and raises the speed
        // above 10.
        sScreen = Game.Run("key W", "wait 0.75");
        Assert.Contains("WindTime: 4.0/10", sScreen);
        Assert.True(Plane().rigidbody.velocity.magnitude > 10f);

        // After a bare key command, the mouse at x 1280 turns the plane so its forward.z drops
        // below 0.9.
        Game.Run("key", "mouse 1280 360");
        Assert.True(Plane().transform.forward.z < 0.9f);
    }

    [Theory]
    [InlineData(2, 640f, 360f)]  // accelerometer
    [InlineData(1, 640f, 360f)]  // gyroscope
    [InlineData(3, 210f, 130f)]  // touch joystick, right of its centre
    public void MobileSteeringTurnsThePlane(int iCtrl, float fX, float fY)
    {
        string sScreen = FlyOnMobile(iCtrl, fX, fY);
        // The tap starts the flight and first brings up the coins info screen.
        Assert.Contains("CoinsInfoContinue", sScreen);

        Game.Run("click CoinsInfoContinue");
        // Both the accelerometer and the gyro are tilted, so whichever of those controls is chosen
        // has input. The joystick row depends on its touch placed right of centre.
        Input.acceleration = new Vector3(0.5f, 0f, -1f);
        Input.gyro.attitude = Quaternion.Euler(0f, 30f, 0f);
        Game.Run("wait 1");
        Assert.True(Plane().rigidbody.velocity.magnitude > 7f);
        // A speed above 7 together with forward.z below 0.9 shows the plane turned while still
        // flying.
        Assert.True(Plane().transform.forward.z < 0.9f);
    }

    [Fact]
    public void TheTouchJoystickKeepsItsFingerAndCentresWhenReleased()
    {
        FlyOnMobile(3, 210f, 130f);
        Game.Run("click CoinsInfoContinue");
        // A second finger ending elsewhere must not take over the joystick, which follows the
        // default finger 0.
        Touch tOther = new Touch { fingerId = 1, position = new Vector2(640f, 360f), phase = TouchPhase.Ended };
        Input.touches = new[] { tOther, new Touch { position = new Vector2(210f, 130f), phase = TouchPhase.Stationary } };
        Game.Run("wait 0.1");
        // Moving finger 0 left to x 50 must lower fRotY over the next half second.
        Input.touches = new[] { new Touch { position = new Vector2(50f, 130f), phase = TouchPhase.Moved } };
        float fRotY = Plane().player.inputCtrl.fRotY;
        Game.Run("wait 0.5");
        Assert.True(Plane().player.inputCtrl.fRotY < fRotY);

        // After finger 0 ends and a short wait, fRotY must stay steady to two decimals, so the
        // joystick has returned to its centre.
        Input.touches = new[] { new Touch { position = new Vector2(50f, 130f), phase = TouchPhase.Ended } };
        Game.Run("wait 0.1");
        fRotY = Plane().player.inputCtrl.fRotY;
        Game.Run("wait 0.5");
        Assert.Equal(fRotY, Plane().player.inputCtrl.fRotY, 2);
    }

    [Fact]
    public void AnInfoScreensContinueRecalibratesAndResumes()
    {
        FlyOnMobile(2, 640f, 360f);
        // The tilt is set before Continue, so Continue must treat it as level. The plane then
        // flies straight ahead with x staying at 0.
        Input.acceleration = new Vector3(0.5f, 0f, -1f);
        float fZ = Plane().transform.position.z;
        Game.Run("click CoinsInfoContinue", "wait 1");
        Assert.True(Plane().transform.position.z > fZ + 5f);
        Assert.Equal(0f, Plane().transform.position.x, 2);
    }

    [Fact]
    public void PickupsCountAddTimeRefillWindAndPuttingOutTheCandlesBringsTheLoot()
    {
        Game.Start();
        Game.FlyLevel1();
        // Pickups are struck by name with the hit command, and a coin also plays the coin sound.
        string sScreen = Game.Run("hit Coin1");
        Assert.Contains("CoinCount: 1/5", sScreen);
        Assert.True(SoundMngr.instance.audioCoin.isPlaying);

        sScreen = Game.Run("hit Timer");
        Assert.Contains("TimeInfoContinue", sScreen);
        sScreen = Game.Run("click TimeInfoContinue");
        // The timer pickup adds ten seconds, so 97 becomes 107 once its info screen is closed.
        Assert.Contains("RemSec: 107", sScreen);

        sScreen = Game.Run("hit Wind");
        Assert.Contains("WindInfoContinue", sScreen);
        sScreen = Game.Run("click WindInfoContinue");
        // The wind pickup refills the bar to its maximum of 10.
        Assert.Contains("WindTime: 10.0/10", sScreen);

        // The loot appears only after both candles are hit, not after the first.
        Game.Run("hit Candle1");
        Assert.Null(GameObject.Find("Level1Loots(Clone)"));
        Game.Run("hit Candle2");
        Assert.NotNull(GameObject.Find("Level1Loots(Clone)"));
    }

    /// <summary>
    /// Both a wall hit and a 99-second wait, longer than the 97 seconds left, end the flight on the
    /// crash screen.
    /// </summary>
    [Theory]
    [InlineData("hit Wall", "CrushedInfo: oppss:(")]
    [InlineData("wait 99", "CrushedInfo: Out of time :(")]
    public void ACrashOrTimeOutEndsTheFlightAndTryAgainReloads(string sCommand, string sShown)
    {
        Game.Start();
        Game.FlyLevel1();
        string sScreen = Game.Run(sCommand);
        Assert.Contains(sShown, sScreen);
        Assert.Contains("[buttons] TryAgain", sScreen);

        sScreen = Game.Run("click TryAgain");
        Assert.Equal("House000", Application.loadedLevelName);
        // TryAgain reloads House000, where the plane already chosen shows Select.
        Assert.Contains("BuySelectLabel: Select", sScreen);
    }

    [Fact]
    public void AnAmmoHitDoesNotCrashThePlane()
    {
        Game.Start();
        Game.FlyLevel1();
        // An object tagged Ammo, with a collider, is built on the spot for the plane to hit.
        GameObject goAmmo = new GameObject("Ammo");
        goAmmo.tag = "Ammo";
        goAmmo.AddComponent<BoxCollider>();
        string sScreen = Game.Run("hit Ammo", "wait 0.5");
        Assert.DoesNotContain("CrushedInfo", sScreen);
        // Speed stays at 7.5, so the ammo hit neither slowed nor stopped the plane.
        Assert.Equal(7.5f, Plane().rigidbody.velocity.magnitude, 2);
    }

    [Theory]
    [InlineData("Restart", "House000", "BuySelect")]
    [InlineData("MainMenu", "Menu", "PlayRoom1")]
    public void PauseStopsThePlaneUntilAButtonIsClicked(string sButton, string sScene, string sShown)
    {
        Game.Start();
        Game.FlyLevel1();
        // Key P followed by a bare key opens the pause screen.
        string sScreen = Game.Run("key P", "key");
        Vector3 vPos = Plane().transform.position;
        Game.Run("wait 1");
        // A full second of waiting must not move the plane at all.
        Assert.Equal(vPos, Plane().transform.position);
        Assert.Contains("Continue Restart MainMenu", sScreen);
        // The flight display's RemSec line is hidden while paused.
        Assert.DoesNotContain("RemSec", sScreen);

        sScreen = Game.Run("click " + sButton, "wait 0.5");
        Assert.Equal(sScene, Application.loadedLevelName);
        Assert.Contains(sShown, sScreen);
        // Once a button is clicked, the pause buttons are gone from the new screen.
        Assert.DoesNotContain("MainMenu", sScreen);
    }

    [Fact]
    public void ContinueAfterPauseFliesOn()
    {
        Game.Start();
        Game.FlyLevel1();
        Game.Run("key P", "key", "click Continue");
        float fZ = Plane().transform.position.z;
        Game.Run("wait 1");
        // Continue resumes the flight: the plane gains more than 5 in z within one second.
        Assert.True(Plane().transform.position.z > fZ + 5f);
    }

    [Fact]
    public void FinishScoresSavesTheBestAndOpensTheNextLevel()
    {
        Game.Start();
        Game.FlyLevel1();
        string sScreen = Game.Run("hit Coin1", "hit Coin2", "hit FinishPoint", "wait 3");
        Assert.Contains("FinishCoins: Coins : 2", sScreen);
        Assert.Contains("FinishTime: Time : 97", sScreen);
        // Two coins and 97 seconds left give 2 × 97 = 194, which is also saved as the total
        // points.
        Assert.Contains("FinishTotal: Total : 2X97 : 194", sScreen);
        Assert.Equal(3, Count("FinishStar", sScreen));
        Assert.Contains("Stars: 3", sScreen);
        Assert.Equal(2, PlayerPrefs.GetInt("iEarnedCoins_0_0_0_0", 0));
        Assert.Equal(194, PlayerPrefs.GetInt("iTotalPoints", 0));
        // Finishing a level unlocks the save of the level that follows it.
        Assert.False(new LevelSaveObj(0, 0, 0, 1).bLocked);

        // The new achievements are cleared before NextLevel, which loads House000 at level 1,
        // where the plane offered costs 300.
        sScreen = Game.Run("click NewAchievements", "click NewAchievementNext", "click NextLevel");
        Assert.Equal("House000", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("iLevel", 0));
        Assert.Contains("Price: 300", sScreen);
    }

    [Theory]
    [InlineData(3, 2, 1, 3, 2)]  // a replay with fewer coins adds nothing
    [InlineData(1, 1, 4, 4, 3)]  // a replay with more adds the difference
    public void AReplayRaisesTheTotalsByTheImprovementOnly(int iFirst, int iFirstStars, int iSecond, int iCoins, int iStars)
    {
        Game.Start();
        Open(0, 0, 1, 0, 0);
        string sScreen = FinishLevel2(iFirst);
        // On plane 0, one coin earns one star and three coins earn two.
        Assert.Equal(iFirstStars, Count("FinishStar", sScreen));
        Assert.Contains("OneStarPoints: 50", sScreen);

        Game.Run("click Replay");
        sScreen = FinishLevel2(iSecond);
        // The replay's finish screen shows the first run's stars and coins as the previous best.
        Assert.Contains("(prev max(stars/coins) : " + iFirstStars + "/" + iFirst + ")", sScreen);
        // Totals rise only by the improvement. In the first row, 3 coins then 1 keeps 3 coins and
        // 2 stars; in the second, 1 then 4 ends at 4 coins and 3 stars.
        Assert.Equal(iCoins, PlayerPrefs.GetInt("iTotalCoins", 0));
        Assert.Equal(iStars, PlayerPrefs.GetInt("iTotalStars", 0));
        Assert.Equal(iStars, PlayerPrefs.GetInt("iEarnedStars_0_0_0_1", 0));
        // Only this level was scored, so the total points equal its saved best points.
        Assert.Equal(PlayerPrefs.GetInt("iEarnedPoints_0_0_0_1", -1), PlayerPrefs.GetInt("iTotalPoints", 0));

        Game.Run("click FinishMenu");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    /// <summary>
    /// Each row opens level 8 with a given star total and then calls LoadNextLevel directly.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 14, "House000", 0, 1)]   // past level 9: the next room
    [InlineData(0, 3, 87, "House000", 1, 0)]   // past the last room: the next floor
    [InlineData(0, 0, 13, "Menu", 0, 0)]       // the next room needs 14 stars
    [InlineData(1, 4, 999, "Menu", 1, 4)]      // the very last level
    public void LoadNextLevelStepsRoomsAndFloorsOrGoesToMenu(int iFloor, int iRoom, int iStars, string sScene, int iNextFloor, int iNextRoom)
    {
        Game.Start();
        Open(iFloor, iRoom, 8, 0, iStars);
        UserSettings.LoadNextLevel();
        Game.Run("wait 0.1");
        Assert.Equal(sScene, Application.loadedLevelName);
        Assert.Equal(iNextFloor, PlayerPrefs.GetInt("iFloor", -1));
        Assert.Equal(iNextRoom, PlayerPrefs.GetInt("iRoom", -1));
        // When a new room or floor opens, its level is reset to 0. When the game returns to the
        // menu instead, the saved level stays at 8.
        Assert.Equal(sScene == "Menu" ? 8 : 0, PlayerPrefs.GetInt("iLevel", -1));
    }

    [Fact]
    public void NewAchievementsArePaidOnceThenTheListIsShown()
    {
        Game.Start();
        Game.FlyLevel1();
        string sScreen = Game.Run("hit FinishPoint", "wait 3");
        // Finishing level 1 for the first time offers the achievements button.
        Assert.Contains("NewAchievementsLabel: New Achiment(s)", sScreen);
        Assert.Contains("[buttons] NewAchievements", sScreen);

        sScreen = Game.Run("click NewAchievements");
        Assert.Contains("NewAchievementText: Finish Level 1", sScreen);
        Assert.Contains("NewAchievementCoins: 25", sScreen);
        // Opening the achievements pays the 25-coin reward at once.
        Assert.Equal(25, PlayerPrefs.GetInt("iTotalCoins", 0));

        sScreen = Game.Run("click NewAchievementNext");
        Assert.Contains("Coins: 25", sScreen);
        Assert.Contains("Replay NextLevel FinishMenu NewAchievements", sScreen);

        Game.Run("click FinishMenu");
        // FinishMenu returns to the menu, from which FlyLevel1 can start level 1 again.
        Game.FlyLevel1();
        sScreen = Game.Run("hit FinishPoint", "wait 3", "click NewAchievements");
        Assert.Contains("Row1: Finish Level 1", sScreen);
        Assert.DoesNotContain("NewAchievementText", sScreen);
        // On a second finish, the achievement appears only as a list row and the total stays at
        // 25, so the reward is paid once.
        Assert.Equal(25, PlayerPrefs.GetInt("iTotalCoins", 0));
    }
}
