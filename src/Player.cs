/*
 * Sets up a level scene and then starts the flight. Start reads the stored house, floor, room and
 * level from UserSettings, loads the level model from Resources, places torus markers along tagged
 * Bezier paths, scales the HUD fonts and puts the player and camera at the start point, leaving
 * only plane selection visible. StartGame then hides the selection screen, hands the PaperFly
 * picked by UserSettings iModel to the camera, doors and top view, moves it to the start point and
 * starts it. The remaining methods are UI callbacks for ads, the pause screen and the info
 * screens.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public InputCtrl inputCtrl;
    public GameObject eventSystem;
    public GameObject goPathTorusBase;
    public GameObject goPathTorusBaseSmall;
    /// <summary>
    /// Found by tag in Start; the ad methods skip their call while it is unassigned or destroyed.
    /// </summary>
    private VallanorAdMngr vallanorAdMngr;

    public PaperFly[] listPaperFly;

    public GameObject guiPauseScr;
    public GameObject guiGame;
    /// <summary>
    /// Scaled font sizes of the coin, time and wind texts, stored as floats after Start scales
    /// them.
    /// </summary>
    [HideInInspector]
    public float fFontCoin;
    [HideInInspector]
    public float fFontTime;
    [HideInInspector]
    public float fFontWind;
    public TopViewMngr topViewMngr;
    public CrushedScreen crushedScreen;
    public FinishScreen finishScreen;
    public PlaneSelection planeSelection;
    public AchievementMngr achievementMgnr;

    public GUIText guiRemSec;
    public GUIText guiCoinCount;
    public GUIText guiWindTime;
    public GUIText guiLevelNo;
    public GUIText guiHeader;
    public GUIText guiCalibrate;
    public GUIText guiMenu;
    public GUIText guiWind;

    public Door[] listDoor;
    public Cam camMain;

    //Level
    public List<ParticleSystem> listLevel1Candles;
    public LevelMngr lvlMngr;

    //User info Screen
    public bool bInfoWindShown;
    public bool bInfoTimeShown;
    public GameObject goUserInfoCoins;
    public GameObject goUserInfoWind;
    public GameObject goUserInfoTime;

    private void Start()
    {   
        // Only the first room (house, floor and room all 0) reads the info-shown flags from
        // PlayerPrefs, defaulting to not shown; any other room marks both as already shown.
        if (UserSettings.instance.iHouse == 0 && UserSettings.instance.iFloor == 0 && UserSettings.instance.iRoom == 0)
        {
            bInfoWindShown = PlayerPrefs.GetInt("bInfoWindShown", 0) == 1;
            bInfoTimeShown = PlayerPrefs.GetInt("bInfoTimeShown", 0) == 1;
        }
        else
        {
            bInfoTimeShown = true;
            bInfoWindShown = true;
        }

        // All three info panels start hidden whatever the flags say.
        goUserInfoCoins.SetActive(false);
        goUserInfoWind.SetActive(false);
        goUserInfoTime.SetActive(false);
        
        vallanorAdMngr = GameObject.FindGameObjectWithTag("VallanorAdMngr").GetComponent<VallanorAdMngr>();
        HideAds();

        // Font sizes are authored for a 640-pixel-high screen and scaled by the real height,
        // truncated to int: a size of 20 at 1080 pixels becomes 20 * 1.6875 = 33.75, so 33.
        guiRemSec.fontSize = (int)(guiRemSec.fontSize * (Screen.height / 640f));
        guiCoinCount.fontSize = (int)(guiCoinCount.fontSize * (Screen.height / 640f));
        guiWindTime.fontSize = (int)(guiWindTime.fontSize * (Screen.height / 640f));
        guiLevelNo.fontSize = (int)(guiLevelNo.fontSize * (Screen.height / 640f));
        guiHeader.fontSize = (int)(guiHeader.fontSize * (Screen.height / 640f));
        guiCalibrate.fontSize = (int)(guiCalibrate.fontSize * (Screen.height / 640f));
        guiMenu.fontSize = (int)(guiMenu.fontSize * (Screen.height / 640f));
        guiWind.fontSize = (int)(guiWind.fontSize * (Screen.height / 640f));

        fFontCoin = guiCoinCount.fontSize;
        fFontTime = guiRemSec.fontSize;
        fFontWind = guiWindTime.fontSize;

        // Only plane selection stays active; the game HUD, top view and result screens stay hidden
        // until StartGame or later events.
        guiPauseScr.SetActive(false);
        guiGame.SetActive(false);
        topViewMngr.gameObject.SetActive(false);
        crushedScreen.gameObject.SetActive(false);
        finishScreen.gameObject.SetActive(false);
        achievementMgnr.gameObject.SetActive(false);
        planeSelection.gameObject.SetActive(true);

        LevelObj lvlObj = lvlMngr.GetLevelObj(UserSettings.instance.iHouse, UserSettings.instance.iFloor, UserSettings.instance.iRoom, UserSettings.instance.iLevel);
        // The resource path is the house number and the level's iLevelNo, so house 1 with level
        // number 7 loads "H1/7".
        string sResourcePath = "H" + UserSettings.instance.iHouse.ToString() + "/" + lvlObj.iLevelNo.ToString();
        GameObject levelModel = Instantiate(Resources.Load(sResourcePath)) as GameObject;

        //Instantiate bezier path bases
        GameObject[] listBezierPath = GameObject.FindGameObjectsWithTag("vallanorBezierPath");
        // The tag search runs after the level model is instantiated, so paths inside that model
        // are found; markers are placed only when the level marks its path visible.
        if (listBezierPath != null && lvlObj.bPathVisible)
        {
            // Spacing between markers: 20 units, or 7.5 on level number 19.
            float fDist = 20f;
            if (lvlObj.iLevelNo == 19)
                fDist = 7.5f;

            for (int i = 0; i < listBezierPath.Length; i++)
            {
                VallanorBezierPath bezierPath = listBezierPath[i].GetComponent<VallanorBezierPath>();
                bezierPath.CalculatePathLength();

                // Markers start 20 units along the path and repeat every fDist while short of its
                // length; a 65-unit path with spacing 20 gets markers at 20, 40 and 60.
                for (float fFrontLength = 20f; fFrontLength < bezierPath.fPathLength; fFrontLength += fDist)
                {
                    Vector3 v = bezierPath.GetPointOnLength(fFrontLength);
                    // The point 1 unit behind gives the local direction of travel, so each torus
                    // faces along the path.
                    Vector3 w = bezierPath.GetPointOnLength(fFrontLength - 1f);

                    GameObject goNewPath;
                    // Levels numbered below 19 use the large torus, 19 and above the small one.
                    if (lvlObj.iLevelNo < 19)
                        goNewPath = Instantiate<GameObject>(goPathTorusBase);
                    else
                        goNewPath = Instantiate<GameObject>(goPathTorusBaseSmall);
                    
                    goNewPath.transform.position = v;
                    goNewPath.transform.rotation = Quaternion.LookRotation(v - w, Vector3.up);
                    // Copies are activated explicitly, since the templates are deactivated just
                    // below.
                    goNewPath.SetActive(true);
                }
            }
        }
        // The templates stay hidden so only the placed copies show.
        goPathTorusBase.gameObject.SetActive(false);
        goPathTorusBaseSmall.gameObject.SetActive(false);

        //Set initial location
        GameObject initPoint = GameObject.FindGameObjectWithTag("PlayerStartPoint");
        transform.position = initPoint.transform.position;
        transform.localEulerAngles = initPoint.transform.localEulerAngles;
        transform.rotation = initPoint.transform.rotation;
        
        // The camera starts 5 units behind the start point along its forward axis, looking the
        // same way.
        Camera.main.transform.position = initPoint.transform.position - (initPoint.transform.forward * 5f);
        Camera.main.transform.localEulerAngles = initPoint.transform.localEulerAngles;
    }

    public void ShowAds()
    {
        if (vallanorAdMngr)
        {
            vallanorAdMngr.StartShowingAds();
        }
    }

    public void HideAds()
    {
        if (vallanorAdMngr)
        {
            vallanorAdMngr.HideAds();
        }
    }

    public void HideAdsAfterPurchase()
    {
        if (vallanorAdMngr)
        {
            vallanorAdMngr.Purchased();
        }
    }

    /// <summary>
    /// The top view object is activated before its StartGame, because starting a coroutine needs an
    /// active object, and the plane is placed at the start point before its own StartGame runs.
    /// </summary>
    public void StartGame()
    {
        planeSelection.gameObject.SetActive(false);
        guiGame.SetActive(true);

        camMain.InitPaperFly(listPaperFly[UserSettings.instance.iModel]);

        // Flattens the room into one index across the house: rooms of all lower floors plus iRoom.
        // With floors 0 and 1 holding 4 and 3 rooms, floor 2 room 1 gives 4 + 3 + 1 = 8.
        int iIndex = UserSettings.instance.iRoom;
        for (int i = 0; i < UserSettings.instance.iFloor; i++)
            iIndex += lvlMngr.GetRoomCount(UserSettings.instance.iHouse, i);

        for (int i = 0; i < listDoor.Length; i++)
            listDoor[i].StartGame(listPaperFly[UserSettings.instance.iModel], iIndex);

        topViewMngr.gameObject.SetActive(true);
        topViewMngr.StartGame(listPaperFly[UserSettings.instance.iModel]);

        // The Player object returns to the origin; from here on the selected PaperFly is what gets
        // placed at the start point.
        transform.position = new Vector3(0, 0, 0);
        transform.localEulerAngles = new Vector3(0, 0, 0);
        transform.rotation = Quaternion.identity;

        Transform tPaperFly = listPaperFly[UserSettings.instance.iModel].gameObject.transform;

        //Set initial location
        GameObject initPoint = GameObject.FindGameObjectWithTag("PlayerStartPoint");
        tPaperFly.position = initPoint.transform.position;
        tPaperFly.localEulerAngles = initPoint.transform.localEulerAngles;
        tPaperFly.rotation = initPoint.transform.rotation;
        
        camMain.transform.position = initPoint.transform.position - (initPoint.transform.forward * 5f);
        camMain.transform.localEulerAngles = initPoint.transform.localEulerAngles;

        listPaperFly[UserSettings.instance.iModel].StartGame();
    }

    /// <summary>
    /// Resume, restart and main menu buttons of the pause screen; restart goes through
    /// UserSettings.LoadLevel, the menu button loads the scene named Menu.
    /// </summary>
    public void BtnPauseScrContinueClick()
    {
        listPaperFly[UserSettings.instance.iModel].ContinueGame();
    }

    public void BtnPauseScrRestartClick()
    {
        UserSettings.LoadLevel();
    }

    public void BtnPauseScrMainMenuClick()
    {
        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// Closes an info panel: disables the event system and the panel, recalibrates input, then
    /// resumes the selected plane.
    /// </summary>
    public void BtnUserInfoScrContinueClick(GameObject goInfoScr)
    {
        eventSystem.SetActive(false);
        goInfoScr.SetActive(false);
        inputCtrl.Calibrate();
        listPaperFly[UserSettings.instance.iModel].ContinueGame();
    }
}
