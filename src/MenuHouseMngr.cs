/*
 * Drives the menu scene: it switches between the main, houses, levels, credits and other screens,
 * and pages through house floors with left and right arrows. Floors live in one flat houseList,
 * and GetTargetScrNo maps the current house and floor to an index in it using the level manager's
 * floor counts. Most button handlers start a transition by setting goAnimOut and goAnimIn and
 * zeroing fAnimTime. Update then scales the two screens, hides the outgoing one and refreshes the
 * arrows. Picking a level stores the position in UserSettings, saves, and loads the level.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuHouseMngr : MonoBehaviour
{
    VallanorAdMngr vallanorAdMngr;

    public Text txCoinsTotal;
    public Text txStarsTotal;

    public List<Text> listLvlNo;

    public GameObject goMenuMain;
    public GameObject goMenuHouses;
    public GameObject goMenuLevels;
    public GameObject goMenuLoading;
    public GameObject goMenuCredits;

    public GameObject goButtonLeft;
    public GameObject goButtonRight;
    public GameObject goMenuAchievments;
    public GameObject goMenuSettings;
    public GameObject goMenuStore;

    public List<GameObject> listStars;
    public List<Text> listEarnedCoins;

    /// <summary>
    /// Ordered house by house, then floor by floor, so a floor's index is the sum of earlier
    /// houses' floor counts plus its floor number.
    /// </summary>
    public List<Canvas> houseList;
    public List<GameObject> listLvlBtn;
    public List<GameObject> listLvlLocked;

    private LevelMngr lvlMngr;

    /// <summary>
    /// Currently browsed position; iRoom is set when a room is picked and read when a level is
    /// loaded.
    /// </summary>
    private int iHouse;
    private int iFloor;
    private int iRoom;

    /// <summary>
    /// Transition state read by Update; goAnimIn being null means no transition is running.
    /// </summary>
    private float fAnimTime;
    private GameObject goAnimOut;
    private GameObject goAnimIn;

    private float fAnimTimeTotal = 0.2f;
	
	void Start ()
    {
        vallanorAdMngr = GameObject.FindGameObjectWithTag("VallanorAdMngr").GetComponent<VallanorAdMngr>();

        goMenuMain.SetActive(false);
        goMenuHouses.SetActive(true);
        goMenuLevels.SetActive(false);
        goMenuLoading.SetActive(false);
        goMenuCredits.SetActive(false);
        goMenuAchievments.SetActive(false);
        goMenuSettings.SetActive(false);
        goMenuStore.SetActive(false);


        // Must be found before UpdateGuiElements runs, since it and GetTargetScrNo query it for
        // house and floor counts.
        lvlMngr = GameObject.FindGameObjectWithTag("Player").gameObject.GetComponent<LevelMngr>();

        txCoinsTotal.text = UserSettings.instance.iTotalCoins.ToString();
        txStarsTotal.text = UserSettings.instance.iTotalStars.ToString();

        // Restores the position written by BtnLoadLevelClick, so returning from a level reopens
        // the same floor.
        iHouse = UserSettings.instance.iHouse;
        iFloor = UserSettings.instance.iFloor;

        UpdateGuiElements();

        goAnimIn = null;
        goAnimOut = null;

        // Ads start only once the save record for house 0, floor 0, room 0, level index 1 is no
        // longer locked.
        LevelSaveObj lvl = new LevelSaveObj(0, 0, 0, 1);
        if (lvl.bLocked == false)
        {
            vallanorAdMngr.StartShowingAds();
        }

        SetCoinAndStarTexts();
    }

    /// <summary>
    /// Canvases are matched by their own MenuHouse house and floor fields rather than by list
    /// position; all others are hidden.
    /// </summary>
    public void SetCoinAndStarTexts()
    {
        txCoinsTotal.text = UserSettings.instance.iTotalCoins.ToString();
        txStarsTotal.text = UserSettings.instance.iTotalStars.ToString();

        for (int i = 0; i < houseList.Count; i++)
        {
            MenuHouse menuHouse = houseList[i].GetComponent<MenuHouse>();

            houseList[i].gameObject.SetActive(iHouse == menuHouse.iHouse && iFloor == menuHouse.iFloor);
        }
    }

    void Update () 
    {
        if (goAnimIn == null)
        {
            return;
        }

        fAnimTime += Time.deltaTime;

        // On finishing, the outgoing screen is hidden, the incoming one is snapped to full scale,
        // and the arrows are re-evaluated for the new position.
        if (fAnimTime >= fAnimTimeTotal)
        {
            fAnimTime = fAnimTimeTotal;

            goAnimOut.SetActive(false);
            goAnimIn.SetActive(true);

            goAnimIn.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            goAnimIn = null;
            goAnimOut = null;

            UpdateGuiElements();

            return;
        }

        // The incoming screen widens while the outgoing one flattens; at 0.1 s of 0.2 s, both are
        // at half scale on their axis.
        goAnimIn.transform.localScale = new Vector3(fAnimTime / fAnimTimeTotal, 1.0f, 1.0f);
        goAnimOut.transform.localScale = new Vector3(1.0f, (fAnimTimeTotal - fAnimTime) / fAnimTimeTotal, 1.0f);
	}

    /// <summary>
    /// Example: with houses of 3 and 2 floors, house 1 floor 1 gives 3 + 1 = 4; the break stops the
    /// sum before the current house.
    /// </summary>
    private int GetTargetScrNo()
    {
        int iTargetScrNo = iFloor;

        for (int i = 0; i <= iHouse; i++)
        {
            if (i == iHouse)
            {
                break;
            }

            iTargetScrNo += lvlMngr.GetFloorCount(i);
        }

        return iTargetScrNo;
    }

    private void DisableGuiElements()
    {
        goButtonLeft.SetActive(false);
        goButtonRight.SetActive(false);
    }

    private void UpdateGuiElements()
    {
        // Left is hidden only on the very first floor. Right is shown if a later floor or a later
        // house exists, e.g. on the last floor of any house but the last.
        goButtonLeft.SetActive(!(iHouse == 0 && iFloor == 0));

        bool bRightVisible = false;

        if (iHouse < lvlMngr.GetHouseCount() - 1)
        {
            bRightVisible = true;
        }

        if (iFloor < lvlMngr.GetFloorCount(iHouse) - 1)
        {
            bRightVisible = true;
        }

        goButtonRight.SetActive(bRightVisible);
    }

    /// <summary>
    /// Precondition: not on the last floor of the last house, which the hidden right arrow
    /// enforces. Otherwise iHouse would pass the house count and the houseList lookup would go out
    /// of range.
    /// </summary>
    public void BtnRightClick()
    {
        int iTargetScrNo = GetTargetScrNo();

        goAnimOut = houseList[iTargetScrNo].gameObject;

        iFloor++;

        if (iFloor > lvlMngr.GetFloorCount(iHouse) - 1)
        {
            iFloor = 0;
            iHouse++;
        }

        int iTargetScrNo2 = GetTargetScrNo();

        goAnimIn = houseList[iTargetScrNo2].gameObject;

        // The arrows stay hidden until Update finishes the transition, so another click cannot
        // start a second slide mid-animation.
        DisableGuiElements();

        fAnimTime = 0.0f;
        goAnimOut.gameObject.SetActive(true);
        goAnimIn.gameObject.SetActive(true);
    }

    public void BtnLeftClick()
    {
        int iTargetScrNo = GetTargetScrNo();

        goAnimOut = houseList[iTargetScrNo].gameObject;

        iFloor--;

        // Stepping back from floor 0 wraps to the top floor of the previous house. The hidden left
        // arrow at house 0 floor 0 keeps iHouse from going negative.
        if (iFloor < 0)
        {
            iHouse--;
            iFloor = lvlMngr.GetFloorCount(iHouse) - 1;
        }

        fAnimTime = 0.0f;

        int iTargetScrNo2 = GetTargetScrNo();

        goAnimIn = houseList[iTargetScrNo2].gameObject;

        DisableGuiElements();

        goAnimOut.gameObject.SetActive(true);
        goAnimIn.gameObject.SetActive(true);
    }

    public void BtnRoomPlayClick(int iRoomNo)
    {
        iRoom = iRoomNo;

        goMenuHouses.SetActive(true);
        goMenuLevels.SetActive(true);
        
        goAnimIn = goMenuLevels;
        goAnimOut = goMenuHouses;

        fAnimTime = 0.0f;

        LevelObj lvlObj = lvlMngr.GetLevelObj(iHouse, iFloor, iRoom, 0);

        // Each room shows nine levels. listStars holds three stars per level at i*3 to i*3+2, so 2
        // earned stars show the first two.
        for (int i = 0; i < 9; i++)
        {
            LevelSaveObj lvlSaveObj = new LevelSaveObj(iHouse, iFloor, iRoom, i);

            listStars[i * 3].SetActive(lvlSaveObj.iEarnedStars > 0);
            listStars[i * 3 + 1].SetActive(lvlSaveObj.iEarnedStars > 1);
            listStars[i * 3 + 2].SetActive(lvlSaveObj.iEarnedStars > 2);

            // Shows e.g. "3/5" when the level has 5 coins, or just "3" when its coin count is 0.
            listEarnedCoins[i].text = lvlSaveObj.iEarnedCoins.ToString() + (lvlSaveObj.iLevelCoinCount > 0 ? ("/" + lvlSaveObj.iLevelCoinCount.ToString()) : string.Empty);

            listLvlBtn[i].SetActive(!lvlSaveObj.bLocked);
            listLvlLocked[i].SetActive(lvlSaveObj.bLocked);

            // Numbers continue from level 0's iLevelNo, so a room starting at 10 labels its
            // buttons 10 to 18.
            listLvlNo[i].text = (lvlObj.iLevelNo + i).ToString();
        }
    }

    public void BtnLevelsBackClick()
    {
        goMenuLevels.SetActive(true);
        goMenuHouses.SetActive(true);

        goAnimOut = goMenuLevels;
        goAnimIn = goMenuHouses;

        fAnimTime = 0.0f;
    }

    public void BtnLoadLevelClick(int iLevelNo)
    {
        goMenuLevels.SetActive(false);
        goMenuLoading.SetActive(true);

        // Saving before loading lets the menu's Start reopen this floor later.
        UserSettings.instance.iHouse = iHouse;
        UserSettings.instance.iFloor = iFloor;
        UserSettings.instance.iRoom = iRoom;
        UserSettings.instance.iLevel = iLevelNo;

        UserSettings.SaveSettings();

        UserSettings.LoadLevel();
    }

    public void BtnMainPlayClick(int iRoomNo)
    {
        goMenuHouses.SetActive(true);

        goAnimIn = goMenuHouses;
        goAnimOut = goMenuMain;

        fAnimTime = 0.0f;

        int iTargetScrNo = GetTargetScrNo();

        // Resets every floor to full scale, because Update hides an outgoing screen without
        // restoring its flattened scale. Only the current floor stays visible.
        for (int i = 0; i < houseList.Count; i++)
        {
            houseList[i].gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            houseList[i].gameObject.SetActive(i == iTargetScrNo);
        }
    }

    public void BtnHousesBackClick()
    {
        goMenuMain.gameObject.SetActive(true);

        goAnimOut = goMenuHouses;
        goAnimIn = goMenuMain;

        fAnimTime = 0.0f;
    }

    public void BtnMenuCreditsClick()
    {
        goMenuCredits.gameObject.SetActive(true);

        goAnimOut = goMenuMain;
        goAnimIn = goMenuCredits;

        fAnimTime = 0.0f;
    }

    public void BtnCreditsBackClick()
    {
        goMenuMain.gameObject.SetActive(true);

        goAnimOut = goMenuCredits;
        goAnimIn = goMenuMain;

        fAnimTime = 0.0f;
    }

    public void BtnResetUserDataClick()
    {
        // Clears all stored prefs and reinitialises UserSettings, then reloads the Menu scene so
        // every Start reads the cleared data.
        PlayerPrefs.DeleteAll();
        UserSettings.instance.Start();

        if (vallanorAdMngr != null)
        {
            vallanorAdMngr.HideAds();
        }

        Application.LoadLevel("Menu");
    }

    public void BtnAchievementsClick()
    {
        // Switches instantly, without the scale transition the other screens use.
        goMenuMain.SetActive(false);

        goMenuAchievments.SetActive(true);

        AchievementMngr achievementMngr = goMenuAchievments.GetComponent<AchievementMngr>();
        achievementMngr.InitMngr(null, goMenuMain);

        achievementMngr.ShowAchivementList();
    }

    /// <summary>
    /// Transition from the main menu to whichever screen the button passes; BtnMenuItemBackClick
    /// reverses it.
    /// </summary>
    public void BtnMenuItemClick(GameObject goScr)
    {
        goScr.gameObject.SetActive(true);

        goAnimOut = goMenuMain;
        goAnimIn = goScr;

        fAnimTime = 0.0f;
    }

    public void BtnMenuItemBackClick(GameObject goScr)
    {
        goMenuMain.gameObject.SetActive(true);

        goAnimOut = goScr;
        goAnimIn = goMenuMain;

        fAnimTime = 0.0f;
    }

}
