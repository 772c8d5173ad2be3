/*
 * House000: the player with its planes, camera, HUD and screens, and the level's gameplay
 * objects. Resources give blank placeholders, so this scene holds what every level flies through:
 * the plane starts at (0, 5, 0) heading +z, past coins, a timer, a wind pickup and two candles, to
 * a door at z 100 and the FinishPoint at z 240, with a wall behind it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds House000 into the live scene and returns nothing: every object the scripts need is
    /// stored in a Player field or found later by tag or name, so renaming or retagging here
    /// changes what they find.
    /// </summary>
    public static void BuildHouse()
    {
        GameObject goPlayer = new GameObject("Player");
        // AchievementMngr.InitMngr finds its LevelMngr through the Player tag, so that component
        // sits on this same object.
        goPlayer.tag = "Player";
        Player player = goPlayer.AddComponent<Player>();
        player.lvlMngr = goPlayer.AddComponent<LevelMngr>();
        player.inputCtrl = goPlayer.AddComponent<InputCtrl>();
        player.eventSystem = Panel("EventSystem", null);
        player.goPathTorusBase = Panel("PathMarker", null);
        player.goPathTorusBaseSmall = Panel("PathMarkerSmall", null);

        // The array index equals each plane's iPlaneId. Prices run 0, 300 and 800 coins and
        // velocities 7.5, 10 and 12; plane 1 alone gets alternative 2.
        player.listPaperFly = new PaperFly[] {
            Plane(player, 0, 0, 7.5f, -1),
            Plane(player, 1, 300, 10f, 2),
            Plane(player, 2, 800, 12f, -1) };

        GameObject goCam = Panel("MainCamera", null);
        goCam.tag = "MainCamera";
        goCam.AddComponent<Camera>();
        player.camMain = goCam.AddComponent<Cam>();

        player.guiGame = Panel("GameHud", null);
        // The two numbers after the parent land in the transform's x and y; for a legacy GUIText
        // these are screen fractions, so 0.05, 0.95 sits near the top-left corner.
        player.guiRemSec = Hud("RemSec", player.guiGame, 0.05f, 0.95f, string.Empty);
        player.guiCoinCount = Hud("CoinCount", player.guiGame, 0.5f, 0.95f, string.Empty);
        player.guiWindTime = Hud("WindTime", player.guiGame, 0.95f, 0.1f, string.Empty);
        player.guiLevelNo = Hud("LevelNo", player.guiGame, 0.5f, 0.6f, string.Empty);
        player.guiHeader = Hud("Header", player.guiGame, 0.5f, 0.5f, string.Empty);
        player.guiCalibrate = Hud("Calibrate", player.guiGame, 0f, 1f, "Calibrate");
        player.guiMenu = Hud("Pause", player.guiGame, 1f, 1f, "Pause");
        player.guiWind = Hud("BlowWind", player.guiGame, 1f, 0f, "Wind");
        // The joystick textures are children of GameHud, so they share its active state.
        player.inputCtrl.guiJoyBg = Panel("JoyBg", player.guiGame).AddComponent<GUITexture>();
        player.inputCtrl.guiJoyButton = Panel("JoyButton", player.guiGame).AddComponent<GUITexture>();

        player.guiPauseScr = Panel("PauseScreen", null);
        Btn("Continue", player.guiPauseScr, player.BtnPauseScrContinueClick);
        Btn("Restart", player.guiPauseScr, player.BtnPauseScrRestartClick);
        Btn("MainMenu", player.guiPauseScr, player.BtnPauseScrMainMenuClick);
        // The settings panel is a child of PauseScreen, so it shows and hides with it.
        BuildSettings(player.guiPauseScr, null);

        // Each info screen's Continue hands the handler its own root, so one handler serves all
        // three.
        player.goUserInfoCoins = InfoScreen(player, "CoinsInfo", "Collect the coins: your points are coins x seconds left.");
        player.goUserInfoWind = InfoScreen(player, "WindInfo", "W or the right mouse button blows wind while it lasts.");
        player.goUserInfoTime = InfoScreen(player, "TimeInfo", "Each timer gives you 10 more seconds.");

        player.planeSelection = BuildPlaneSelection();
        // With a null parent the achievement screen is a root object, and the same manager is
        // handed to the finish screen.
        player.achievementMgnr = BuildAchievements(null);
        player.finishScreen = BuildFinish(player.achievementMgnr);

        GameObject goCrushed = Panel("CrushedScreen", null);
        player.crushedScreen = goCrushed.AddComponent<CrushedScreen>();
        player.crushedScreen.txInfo = Label("CrushedInfo", goCrushed, string.Empty);
        Btn("TryAgain", goCrushed, player.crushedScreen.BtnTryAgainClicked);

        GameObject goTopView = Panel("TopView", null);
        player.topViewMngr = goTopView.AddComponent<TopViewMngr>();
        // The two top cameras sit 60 apart in height, at y 60 and 120, both at z 120.
        player.topViewMngr.fFloorY = 20f;
        player.topViewMngr.camFloor0 = Thing("TopCamFloor0", goTopView, 0f, 60f, 120f).AddComponent<Camera>();
        player.topViewMngr.camFloor1 = Thing("TopCamFloor1", goTopView, 0f, 120f, 120f).AddComponent<Camera>();
        Panel("TopViewMarker", goTopView).AddComponent<TopViewPaperFly>();

        // Door1 at z 100 leads to a trigger room centred at z 180, and Door2 at x 60 to one at x
        // 120.
        player.listDoor = new Door[] { DoorTo(0, new Vector3(0f, 5f, 100f), new Vector3(0f, 5f, 180f)), DoorTo(1, new Vector3(60f, 5f, 0f), new Vector3(120f, 5f, 0f)) };

        Thing("PlayerStartPoint", null, 0f, 5f, 0f).tag = "PlayerStartPoint";
        // The selection camera sits 1 above and 4 behind the start point and looks at it.
        Thing("SelectionCamPoint", null, 0f, 6f, -4f).tag = "SelectionCamPoint";
        Thing("SelectionLookAtPoint", null, 0f, 5f, 0f).tag = "SelectionLookAtPoint";

        // Coins land at z 15, 30, 45, 60 and 75 along x 0.
        for (int i = 1; i <= 5; i++)
            Pickup("Coin" + i, "Coin", 0f, i * 15f);
        // Timer and wind come just before Door1 at z 100.
        Pickup("Timer", "Timer", 0f, 85f);
        Pickup("Wind", "Wind", 0f, 95f);
        player.listLevel1Candles = new List<ParticleSystem>();
        for (int i = 1; i <= 2; i++)
        {
            GameObject goCandle = Pickup("Candle" + i, "Candle", 10f * i, 30f);
            // Candles keep still because their rotation is turned off, and each one's Flame child
            // feeds listLevel1Candles.
            goCandle.GetComponent<AnimRot>().enabled = false;
            player.listLevel1Candles.Add(Panel("Flame", goCandle).AddComponent<ParticleSystem>());
        }
        Pickup("FinishPoint", "FinishPoint", 0f, 240f);
        // A solid wall 400 wide and 100 high, 60 past the FinishPoint.
        Thing("Wall", null, 0f, 5f, 300f).AddComponent<BoxCollider>().size = new Vector3(400f, 100f, 1f);

        GameObject goPath = Panel("GreenPath", null);
        goPath.tag = "vallanorBezierPath";
        VallanorBezierPath path = goPath.AddComponent<VallanorBezierPath>();
        // Three nodes and two helpers: each helper lies between a pair of consecutive nodes, at z
        // 60 and z 200.
        path.nodes = new List<Vector3> { new Vector3(0f, 5f, 0f), new Vector3(0f, 5f, 120f), new Vector3(40f, 5f, 240f) };
        path.nodeHelpers = new List<Vector3> { new Vector3(0f, 5f, 60f), new Vector3(0f, 5f, 200f) };

        // A furniture root at (20, 0, 50) whose three children each get an empty mesh; table and
        // chair share one material, and the lamp has its own.
        GameObject goFurniture = Thing("Furniture", null, 20f, 0f, 50f);
        goFurniture.AddComponent<CombineChildren>();
        Material matWood = new Material();
        Material matBrass = new Material();
        Furniture("Table", goFurniture, matWood);
        Furniture("Chair", goFurniture, matWood);
        Furniture("Lamp", goFurniture, matBrass);
    }

    static PaperFly Plane(Player player, int iId, int iPrice, float fVelocity, int iAlternative)
    {
        // Planes are children of the Player object and tagged PaperFly, the tag that Host's hit
        // command looks up.
        GameObject goPlane = Panel("Plane" + iId, player.gameObject);
        goPlane.tag = "PaperFly";
        goPlane.AddComponent<Rigidbody>();
        goPlane.AddComponent<BoxCollider>();
        PaperFly paperFly = goPlane.AddComponent<PaperFly>();
        paperFly.player = player;
        paperFly.iPlaneId = iId;
        paperFly.iPriceCoin = iPrice;
        paperFly.fVelocity = fVelocity;
        // Wind time rises by 2 per id: 10, 12 and 14 seconds for planes 0 to 2.
        paperFly.fWindInSecMax = 10f + 2f * iId;
        paperFly.iPlaneIdAlternative = iAlternative;
        paperFly.windLineL = Panel("WindLineL", goPlane);
        paperFly.windLineR = Panel("WindLineR", goPlane);
        // CamPoint is local to the plane: 1.5 above and 6 behind.
        Thing("CamPoint", goPlane, 0f, 1.5f, -6f).tag = "CamPoint";
        return paperFly;
    }

    static PlaneSelection BuildPlaneSelection()
    {
        GameObject goRoot = Panel("PlaneSelection", null);
        PlaneSelection ps = goRoot.AddComponent<PlaneSelection>();
        ps.btnPrev = Btn("Prev", goRoot, ps.BtnPrevClick);
        ps.btnNext = Btn("Next", goRoot, ps.BtnNextClick);
        // Rows go into listSelectionObj in this order, with WindSec added last.
        foreach (PlaneSelectionObj.SelectionTypes type in new[] { PlaneSelectionObj.SelectionTypes.Speed, PlaneSelectionObj.SelectionTypes.RotationHandling,
            PlaneSelectionObj.SelectionTypes.WindSpeed, PlaneSelectionObj.SelectionTypes.Acceleration })
        {
            PlaneSelectionObj obj = Panel(type.ToString(), goRoot).AddComponent<PlaneSelectionObj>();
            obj.selectionType = type;
            obj.listStar = new List<GameObject>();
            // Each row gets five star labels, all named after the type plus Star.
            for (int i = 0; i < 5; i++)
                obj.listStar.Add(Label(type + "Star", obj.gameObject, "*").gameObject);
            ps.listSelectionObj.Add(obj);
        }
        PlaneSelectionObj objWindSec = Panel("WindSec", goRoot).AddComponent<PlaneSelectionObj>();
        objWindSec.selectionType = PlaneSelectionObj.SelectionTypes.WindSec;
        // WindSec shows a number in a text label instead of stars.
        objWindSec.txWindSec = Label("WindSeconds", objWindSec.gameObject, string.Empty);
        ps.listSelectionObj.Add(objWindSec);

        ps.txPrice = Label("Price", goRoot, string.Empty);
        ps.btnBuySelect = Btn("BuySelect", goRoot, ps.BtnSelectAndBuy);
        ps.txBuySelect = Label("BuySelectLabel", ps.btnBuySelect.gameObject, string.Empty);
        ps.txMoreCoins = Label("MoreCoins", goRoot, "You need more coins for this plane.");
        ps.txUserCoins = Label("Coins", goRoot, string.Empty);
        ps.txUserStars = Label("Stars", goRoot, string.Empty);
        Btn("InvertUp", goRoot, ps.BtnInvertUpClick);
        ps.imgInvertUpCheck = Mark("InvertUpCheck", goRoot, "x").GetComponent<Image>();
        ps.txSensivity = Label("SensitivityLabel", goRoot, "Sensitivity");
        ps.sliderSensivity = Panel("Sensitivity", goRoot).AddComponent<Slider>();
        // The slider's range is 0.5 to 5.
        ps.sliderSensivity.minValue = 0.5f;
        ps.sliderSensivity.maxValue = 5f;
        // The listener ignores the float it receives and passes the slider itself to the handler.
        ps.sliderSensivity.onValueChanged.AddListener(f => ps.SliderSensivityValueChanged(ps.sliderSensivity));
        Btn("Menu", goRoot, ps.BtnMenuClick);
        return ps;
    }

    static FinishScreen BuildFinish(AchievementMngr achMngr)
    {
        GameObject goRoot = Panel("FinishScreen", null);
        FinishScreen finish = goRoot.AddComponent<FinishScreen>();
        finish.achivementMngr = achMngr;
        finish.guiPrev = Label("Previous", goRoot, string.Empty);
        finish.guiCoins = Label("FinishCoins", goRoot, string.Empty);
        finish.guiTime = Label("FinishTime", goRoot, string.Empty);
        finish.guiTotal = Label("FinishTotal", goRoot, string.Empty);
        // The three star labels share the name FinishStar, so Screen lists them as three lines
        // with one name.
        finish.txStar0 = Label("FinishStar", goRoot, "*").gameObject;
        finish.txStar1 = Label("FinishStar", goRoot, "*").gameObject;
        finish.txStar2 = Label("FinishStar", goRoot, "*").gameObject;
        finish.txOneStPoints = Label("OneStarPoints", goRoot, string.Empty);
        finish.txTwoStPoints = Label("TwoStarPoints", goRoot, string.Empty);
        finish.txThreeStPoints = Label("ThreeStarPoints", goRoot, string.Empty);
        finish.txUserCoins = Label("Coins", goRoot, string.Empty);
        finish.txUserStars = Label("Stars", goRoot, string.Empty);
        finish.btnReplay = Btn("Replay", goRoot, finish.BtnReplayClick);
        // Host's click finds a button by name alone, so this one is reached as FinishMenu.
        finish.btnNext = Btn("NextLevel", goRoot, finish.BtnNextClick);
        finish.btnMenu = Btn("FinishMenu", goRoot, finish.BtnMenuClick);
        finish.btnNewAch = Btn("NewAchievements", goRoot, finish.BtnNewAchievementsClick);
        finish.txAchievement = Label("NewAchievementsLabel", finish.btnNewAch.gameObject, string.Empty);
        return finish;
    }

    static GameObject InfoScreen(Player player, string sName, string sText)
    {
        GameObject goScr = Panel(sName, null);
        Label(sName + "Text", goScr, sText);
        // The lambda captures goScr, so each Continue closes over its own screen.
        Btn(sName + "Continue", goScr, () => player.BtnUserInfoScrContinueClick(goScr));
        return goScr;
    }

    static GUIText Hud(string sName, GameObject goParent, float fX, float fY, string sText)
    {
        GUIText gui = Thing(sName, goParent, fX, fY, 0f).AddComponent<GUIText>();
        gui.fontSize = 32;
        gui.text = sText;
        return gui;
    }

    static Door DoorTo(int iRoom, Vector3 vDoor, Vector3 vRoom)
    {
        Door door = Thing("Door" + (iRoom + 1), null, vDoor.x, vDoor.y, vDoor.z).AddComponent<Door>();
        door.iRoom = iRoom;
        // An opened door is turned 90 degrees about y.
        door.rotOpened = new Vector3(0f, 90f, 0f);
        GameObject goRoom = Thing("Room" + (iRoom + 1), null, vRoom.x, vRoom.y, vRoom.z);
        BoxCollider box = goRoom.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // The room is a trigger box 100 by 30 by 100, centred on vRoom.
        box.size = new Vector3(100f, 30f, 100f);
        door.roomObjects = goRoom.AddComponent<RoomObjects>();
        return door;
    }

    static GameObject Pickup(string sName, string sTag, float fX, float fZ)
    {
        // Every pickup is at y 5, the same height as the plane's start point and the path nodes.
        GameObject go = Thing(sName, null, fX, 5f, fZ);
        go.tag = sTag;
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<AnimRot>().fRotTimeY = 2f;
        return go;
    }

    static void Furniture(string sName, GameObject goParent, Material mat)
    {
        GameObject go = Panel(sName, goParent);
        // Each piece gets its own new, empty Mesh but shares the material the caller passes.
        go.AddComponent<MeshFilter>().sharedMesh = new Mesh();
        go.AddComponent<MeshRenderer>().sharedMaterial = mat;
    }

    static GameObject Thing(string sName, GameObject goParent, float fX, float fY, float fZ)
    {
        GameObject go = Panel(sName, goParent);
        // localPosition is relative to the parent when one is given, and otherwise a world
        // position.
        go.transform.localPosition = new Vector3(fX, fY, fZ);
        return go;
    }
}
