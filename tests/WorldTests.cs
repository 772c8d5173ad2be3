/*
 * Drives a started game with Game.Run commands and checks how the world behaves: doors and the
 * rooms behind them, the top-view cameras and marker, spinning objects, merged furniture, tamper
 * checks on saved progress and achievements, and the fixed data of the Bezier path and level
 * manager. GetPlayer gives the door and top-view tests their path to the Player. The last three
 * tests build their components directly on new GameObjects without starting the game.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Searches for the Player tag on every call, so it only works once a level containing the
    /// Player has loaded.
    /// </summary>
    static Player GetPlayer()
    {
        return GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DoorsOpenNearThePlaneAndCloseBehindItSwitchingTheirRooms(bool bInside)
    {
        Game.Start();
        Game.FlyLevel1();
        Door[] listDoor = GetPlayer().listDoor;
        GameObject goRoom1 = listDoor[0].roomObjects.gameObject;
        GameObject goRoom2 = listDoor[1].roomObjects.gameObject;
        // Room1 stays inactive until its door starts opening.
        Assert.False(goRoom1.activeSelf);

        // At 4.3 seconds, door 0 is partly open and has switched Room1 on, while door 1 is still
        // shut with Room2 off. One second later, door 0 is fully open at 90 degrees.
        Game.Run("wait 4.3");
        Assert.InRange(listDoor[0].transform.localEulerAngles.y, 1f, 89f);
        Assert.True(goRoom1.activeSelf);
        Assert.Equal(0f, listDoor[1].transform.localEulerAngles.y, 1);
        Assert.False(goRoom2.activeSelf);
        Game.Run("wait 1");
        Assert.Equal(90f, listDoor[0].transform.localEulerAngles.y, 1);
        // Whether Room1 is hit decides if Room1 is still active once door 0 has closed again after
        // the 19 second wait.
        if (bInside)
            Game.Run("hit Room1");

        Game.Run("wait 19");
        Assert.Equal(0f, listDoor[0].transform.localEulerAngles.y, 1);
        Assert.Equal(bInside, goRoom1.activeSelf);
    }

    [Fact]
    public void TopViewPicksTheFloorCameraByHeightAndTheMarkerFollowsThePlane()
    {
        Game.Start();
        Game.FlyLevel1();
        TopViewMngr topView = GetPlayer().topViewMngr;
        GameObject goPlane = GameObject.FindGameObjectWithTag("PaperFly");
        Assert.True(topView.camFloor0.gameObject.activeSelf);
        Assert.False(topView.camFloor1.gameObject.activeSelf);

        // Raising the plane to a height of 30 should swap the floor 0 camera for the floor 1
        // camera within a second.
        goPlane.transform.position = new Vector3(0f, 30f, 50f);
        Game.Run("mouse 1280 360", "wait 1");
        Assert.False(topView.camFloor0.gameObject.activeSelf);
        Assert.True(topView.camFloor1.gameObject.activeSelf);

        Transform trMarker = GameObject.Find("TopViewMarker").transform;
        float fPlaneY = goPlane.transform.localEulerAngles.y;
        // The yaw must differ from 0, so that a matching marker yaw proves the marker follows the
        // plane rather than both resting at zero.
        Assert.InRange(fPlaneY, 1f, 359f);
        Assert.Equal(fPlaneY, trMarker.localEulerAngles.y, 1);
        // The marker position must match the plane's to two decimal places.
        Assert.Equal(0f, Vector3.Distance(goPlane.transform.position, trMarker.position), 2);
    }

    [Fact]
    public void SpinnersTurnPauseUnseenAndFurnitureIsMergedPerMaterial()
    {
        Game.Start();
        Game.Run("click PlayRoom1", "click PlaySlot1");
        GameObject goCoin = GameObject.Find("Coin1");
        GameObject goReversed = GameObject.Find("Coin2");
        GameObject goUnseen = GameObject.Find("Coin3");
        GameObject goCandle = GameObject.Find("Candle1");
        // Coin1 spins normally and Coin2 in reverse, while Coin3 and Candle1 are told they became
        // invisible. The candle's AnimRot has to be switched on by hand.
        goReversed.GetComponent<AnimRot>().bReverseRotate = true;
        goCandle.GetComponent<AnimRot>().enabled = true;
        Game.Run("wait 0.1");
        goUnseen.SendMessage("OnBecameInvisible", null);
        goCandle.SendMessage("OnBecameInvisible", null);
        GameObject[] listGo = { goCoin, goReversed, goUnseen, goCandle };
        float[] listBefore = new float[4];
        for (int i = 0; i < 4; i++)
            listBefore[i] = listGo[i].transform.localEulerAngles.y;

        Game.Run("wait 0.5");
        // These are the expected yaw changes over half a second. Coin3 pauses when unseen, but
        // Candle1 keeps turning after the same message.
        float[] listTurn = { 90f, -90f, 0f, 90f };
        for (int i = 0; i < 4; i++)
            Assert.Equal(listTurn[i], (listGo[i].transform.localEulerAngles.y - listBefore[i] + 540f) % 360f - 180f, 0);

        GameObject goFurniture = GameObject.Find("Furniture");
        List<Material> listMat = new List<Material>();
        foreach (Transform tr in goFurniture.transform)
        {
            MeshRenderer mr = tr.GetComponent<MeshRenderer>();
            // Only children named Combined mesh keep their renderer on. The two enabled ones must
            // use different materials, giving one merged mesh per material.
            Assert.Equal(tr.name == "Combined mesh", mr.enabled);
            if (mr.enabled)
                listMat.Add(mr.sharedMaterial);
        }
        Assert.Equal(2, listMat.Count);
        Assert.NotEqual(listMat[0], listMat[1]);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TamperedUserSettingsReadAsReset(bool bTamper)
    {
        Game.Start();
        // Saves 20 stars on floor 1, then optionally overwrites only the raw stars pref. Reloading
        // through Start must treat the mismatched value as a reset.
        UserSettings.instance.iTotalStars = 20;
        UserSettings.instance.iFloor = 1;
        UserSettings.SaveSettings();
        if (bTamper)
            PlayerPrefs.SetInt("iTotalStars", 21);
        UserSettings.instance.Start();
        Application.LoadLevel("Menu");

        string sScreen = Game.Run("wait 0.1");
        Assert.Contains(bTamper ? "\nStars: 0\n" : "\nStars: 20\n", sScreen);
        // The reset also returns the floor to the first one, so the menu shows PlayRoom1 instead
        // of the second floor's locked Room5.
        Assert.Equal(bTamper, sScreen.Contains("PlayRoom1"));
        Assert.Equal(!bTamper, sScreen.Contains("Room5Locked"));
    }

    [Fact]
    public void TamperedLevelStarsReadAsZeroAndRelockTheLevel()
    {
        Game.Start();
        for (int iLevel = 0; iLevel < 2; iLevel++)
        {
            // Saves levels 0 and 1 of house 0, floor 0, room 0 as unlocked with three stars. The
            // last part of each stars pref key matches the level index.
            LevelSaveObj lso = new LevelSaveObj(0, 0, 0, iLevel);
            lso.iEarnedStars = 3;
            lso.iEarnedCoins = 2;
            lso.bLocked = false;
            lso.SaveLevelSettings();
        }
        string sScreen = Game.Run("click PlayRoom1");
        Assert.Contains("PlaySlot2", sScreen);
        Assert.Contains("Slot2Star", sScreen);

        // Raw edits to the stars prefs, with the rest of the save left unchanged, should read as
        // zero stars and lock slot 2 again.
        PlayerPrefs.SetInt("iEarnedStars_0_0_0_0", 2);
        PlayerPrefs.SetInt("iEarnedStars_0_0_0_1", 2);
        sScreen = Game.Run("click LevelsBack", "click PlayRoom1");
        Assert.DoesNotContain("Slot1Star", sScreen);
        Assert.DoesNotContain("Slot2Star", sScreen);
        Assert.Contains("PlaySlot1", sScreen);
        Assert.Contains("Slot2Locked", sScreen);
        Assert.DoesNotContain("PlaySlot2", sScreen);
    }

    [Fact]
    public void AchievementFlagsWithoutTheirCheckReadAsLocked()
    {
        Game.Start();
        UserSettings.instance.iTotalStars = 10;
        UserSettings.SaveSettings();
        // Ten saved stars are enough to unlock Row4.
        string sScreen = Game.Run("click HousesBack", "click Achievements");
        Assert.Contains("Row4: Get 10 star", sScreen);
        Assert.Contains("Row4Unlocked", sScreen);

        UserSettings.instance.iTotalStars = 0;
        UserSettings.SaveSettings();
        // Setting AchUnlocked_5002 alone does not unlock Row5. Row4 still shows as unlocked from
        // its earlier save even with stars back at 0.
        PlayerPrefs.SetInt("AchUnlocked_5002", 1);
        sScreen = Game.Run("click ListBack", "click Achievements");
        Assert.Contains("Row4Unlocked", sScreen);
        Assert.DoesNotContain("Row5Unlocked", sScreen);

        // Incrementing the iAchUnlocked_5001 pref breaks Row4's saved state, so it then reads as
        // locked.
        PlayerPrefs.SetInt("iAchUnlocked_5001", PlayerPrefs.GetInt("iAchUnlocked_5001", 0) + 1);
        sScreen = Game.Run("click ListBack", "click Achievements");
        Assert.DoesNotContain("Row4Unlocked", sScreen);
    }

    [Fact]
    public void BezierPathMeasuresFindsPointsAndDraws()
    {
        VallanorBezierPath path = new GameObject("Path").AddComponent<VallanorBezierPath>();
        // All nodes and helpers lie on the z axis, so the curve is the straight segment from z 0
        // to z 30, and lengths equal z distances.
        path.nodes = new List<Vector3> { Vector3.zero, new Vector3(0f, 0f, 10f), new Vector3(0f, 0f, 30f) };
        path.nodeHelpers = new List<Vector3> { new Vector3(0f, 0f, 5f), new Vector3(0f, 0f, 20f) };

        Assert.Equal(new Vector3(0f, 0f, 15f), path.GetPointOnLength(15f));
        Assert.Equal(30f, path.GetPathLength(), 3);
        Assert.Equal(path.nodes[2], path.GetPointOnLength(30f));
        // Lengths past the end clamp to the last node.
        Assert.Equal(path.nodes[2], path.GetPointOnLength(45f));

        List<Vector3> listPoints = path.GetDrawPoints();
        // Two segments give 12 points, six each. The shared node is both the last point of the
        // first segment and the first point of the second. Fewer than two nodes, or a null list,
        // gives an empty result.
        Assert.Equal(12, listPoints.Count);
        Assert.Equal(path.nodes[1], listPoints[5]);
        Assert.Equal(path.nodes[1], listPoints[6]);
        path.nodes.RemoveRange(1, 2);
        Assert.Empty(path.GetDrawPoints());
        path.nodes = null;
        Assert.Empty(path.GetDrawPoints());
    }

    [Fact]
    public void LevelMngrKnowsTheHouseLayout()
    {
        LevelMngr lm = new GameObject("Levels").AddComponent<LevelMngr>();

        // There is one house with two floors, holding 4 and 5 rooms. Indices outside that layout
        // give 0 counts and empty names.
        Assert.Equal(1, lm.GetHouseCount());
        Assert.Equal(new[] { 2, 4, 5, 0, 0, 0 }, new[] { lm.GetFloorCount(0), lm.GetRoomCount(0, 0), lm.GetRoomCount(0, 1),
            lm.GetFloorCount(1), lm.GetRoomCount(0, 2), lm.GetRoomCount(1, 0) });
        // Room numbers count from 1 across floors. Floor 1's first room follows floor 0's four
        // rooms, so it is number 5.
        Assert.Equal(new[] { 1, 4, 5, 9 }, new[] { lm.GetRoomNo(0, 0, 0), lm.GetRoomNo(0, 0, 3), lm.GetRoomNo(0, 1, 0), lm.GetRoomNo(0, 1, 4) });
        Assert.Equal(new[] { "Old-Floor 1", "Old-Floor 2", "", "House000", "" },
            new[] { lm.GetHouseName(0, 0), lm.GetHouseName(0, 1), lm.GetHouseName(0, 2), lm.GetSceneName(0), lm.GetSceneName(1) });
        // Rooms outside the layout report an unlock count of 0.
        Assert.Equal(new[] { 0, 14, 38, 60, 87, 186, 0, 0 }, new[] { lm.GetRoomStarUnlockCount(0, 0, 0), lm.GetRoomStarUnlockCount(0, 0, 1),
            lm.GetRoomStarUnlockCount(0, 0, 2), lm.GetRoomStarUnlockCount(0, 0, 3), lm.GetRoomStarUnlockCount(0, 1, 0),
            lm.GetRoomStarUnlockCount(0, 1, 4), lm.GetRoomStarUnlockCount(0, 1, 5), lm.GetRoomStarUnlockCount(1, 0, 0) });
    }

    [Theory]
    [InlineData(0, 0, 0, 0, 1, 99, 25, 75, 0, true)]
    [InlineData(0, 0, 1, 0, 10, 20, 750, 1000, 1, true)]
    [InlineData(0, 0, 1, 4, 14, 20, 500, 1000, 200, true)]
    [InlineData(0, 0, 2, 7, 26, 20, 500, 650, 2, false)]
    [InlineData(1, 0, 0, 0, 0, 0, 0, 0, 1, true)]
    public void EachLevelHasItsSettings(int iHouse, int iFloor, int iRoom, int iLevel, int iNo, int iTime, int iOneStar, int iThreeStar, int iPlane, bool bPath)
    {
        LevelObj lvl = new GameObject("Levels").AddComponent<LevelMngr>().GetLevelObj(iHouse, iFloor, iRoom, iLevel);

        Assert.Equal(new[] { iNo, iTime, iOneStar, iThreeStar, iPlane }, new[] { lvl.iLevelNo, lvl.iLevelTime, lvl.iOneStarPoint, lvl.iThreeStarPoint, lvl.iRecoModel });
        Assert.Equal(bPath, lvl.bPathVisible);
    }
}
