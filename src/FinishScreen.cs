/*
 * Shows the end-of-level results. StartScrAnimation scores the run, raises and saves the level's
 * best values and the user totals, unlocks the next level, and starts a count-up that Update
 * plays. Points are coins times whole seconds, and stars follow the level's one-, two- and
 * three-star thresholds. When the count-up ends, the user totals are refreshed and either a
 * new-achievements prompt or all menu buttons appear. The button handlers then replay, advance,
 * return to the menu or open the achievement manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishScreen : MonoBehaviour
{
    public AchievementMngr achivementMngr;

    public Text guiPrev = null;
    public Text guiCoins = null;
    public Text guiTime = null;
    public Text guiTotal = null;
    public GameObject txStar0 = null;
    public GameObject txStar1 = null;
    public GameObject txStar2 = null;


    public Button btnReplay = null;
    public Button btnNext = null;
    public Button btnMenu = null;
    public Button btnNewAch = null;

    public Text txAchievement = null;
    public Text txOneStPoints = null;
    public Text txTwoStPoints = null;
    public Text txThreeStPoints = null;



    public Text txUserCoins = null;
    public Text txUserStars = null;
    
    int iCoin = 0;
    int iTime = 0;
    int iCoinTotal = 0;
    int iTimeTotal = 0;
    int iOneStarPoints = 0;
    int iTwoStarPoints = 0;
    int iThreeStarPoints = 0;
    

    float fAnimTime = 0;
    float fAnimTotalTime = 3.0f;

    int iAchievementsCount = 0;
    bool bActive;

	// Use this for initialization
	void Start () 
    {
	}

    public void UpdateUserCoinAndCounts()
    {
        txUserCoins.text = UserSettings.instance.iTotalCoins.ToString();
        txUserStars.text = UserSettings.instance.iTotalStars.ToString();    
    }

    /// <summary>
    /// Resetting the count makes a later BtnNewAchievementsClick show the full list instead of the
    /// unlocked achievements.
    /// </summary>
    public void ActivateMenuButtons()
    {
        iAchievementsCount = 0;
        txAchievement.text = "Achievements";
        btnNewAch.gameObject.SetActive(true);
        btnNext.gameObject.SetActive(true);
        btnReplay.gameObject.SetActive(true);
        btnMenu.gameObject.SetActive(true);
    }
 
    // Update is called once per frame
	void Update () 
    {
        if (!bActive) return;

        fAnimTime += Time.deltaTime;

        // The animation ends half a second early. With the 3 s total, the counters snap to their
        // final values once more than 2.5 s have passed.
        if (fAnimTime > fAnimTotalTime - 0.5f)
        {
            fAnimTime = fAnimTotalTime;
            iCoin = iCoinTotal;
            iTime = iTimeTotal;
            bActive = false;
            UpdateUserCoinAndCounts();
            btnNewAch.gameObject.SetActive(true);

            // When there are new achievements, only the achievement button is shown; the other
            // buttons wait for ActivateMenuButtons.
            if (iAchievementsCount > 0)
            {
                txAchievement.text = "New Achiment(s)";
            }
            else
            {
                ActivateMenuButtons();
            }
        }
        else
        {
            // Lerps from the current value rather than from zero, with a factor of 1.5·t/3. At 1 s
            // the factor is 0.5, so 0 moves halfway to 40, giving 20; the cast drops any fraction.
            iCoin = (int)Mathf.Lerp(iCoin, iCoinTotal, ((1.5f * fAnimTime) / fAnimTotalTime));
            iTime = (int)Mathf.Lerp(iTime, iTimeTotal, ((1.5f * fAnimTime) / fAnimTotalTime));
        }

        if (iCoin > iCoinTotal)
        { 
            iCoin = iCoinTotal;
        }
        if (iTime > iTimeTotal)
        { 
            iTime = iTimeTotal;
        }

        guiCoins.text = "Coins : " + iCoin.ToString();
        guiTime.text = "Time : " + iTime.ToString();
        guiTotal.text = "Total : " + iCoin.ToString() + "X" + iTime.ToString() + " : " + (iCoin * iTime).ToString();

        int iTotal = iCoin * iTime;

        // Each star lights as the running total passes its threshold, so the stars appear in turn
        // while the count-up runs.
        txStar0.SetActive(iTotal >= iOneStarPoints);
        txStar1.SetActive(iTotal >= iTwoStarPoints);
        txStar2.SetActive(iTotal >= iThreeStarPoints);
	}

    public void StartScrAnimation(int iLvlCoins, int iLevelTotalCoins, float fLvlTime)
    {
        bActive = true;

        // These show the totals from before this run's gains, which are added below; Update
        // refreshes them after the animation.
        txUserCoins.text = UserSettings.instance.iTotalCoins.ToString();
        txUserStars.text = UserSettings.instance.iTotalStars.ToString();
    
        btnNext.gameObject.SetActive(false);
        btnReplay.gameObject.SetActive(false);
        btnMenu.gameObject.SetActive(false);
        btnNewAch.gameObject.SetActive(false);

        fAnimTime = 0.0f;
        iCoin = 0;
        iTime = 0;
        txStar0.gameObject.SetActive(false);
        txStar1.gameObject.SetActive(false);
        txStar2.gameObject.SetActive(false);
        
        LevelSaveObj levelSaveObj = UserSettings.GetLevelSaveObj();

        // bolumu tamamladigimiz icin bir sonraki bolumu acocaz
        LevelSaveObj nextSaveObj = UserSettings.GetNextLevelSaveObj();
        // When there is no next level, nothing is unlocked.
        if (nextSaveObj != null)
        {
            nextSaveObj.bLocked = false;
            nextSaveObj.SaveLevelSettings();
        }
        
        guiPrev.text = "(prev max(stars/coins) : " + levelSaveObj.iEarnedStars.ToString() + "/" + levelSaveObj.iEarnedCoins.ToString() + ")";

        iCoinTotal = iLvlCoins;
        // Time is cut to whole seconds for scoring. For example, 12.9 s counts as 12, so 10 coins
        // give 120 points.
        iTimeTotal = (int)fLvlTime;
                        
        int iLevelPoints = iCoinTotal * iTimeTotal;
        
        int iStars = 0;

        // Each call adds a new LevelMngr component in order to read the level's star thresholds.
        LevelMngr levelMngr = gameObject.AddComponent<LevelMngr>();
        LevelObj levelObject = levelMngr.GetLevelObj(UserSettings.instance.iHouse, UserSettings.instance.iFloor,UserSettings.instance.iRoom, UserSettings.instance.iLevel);
        // Checked from the highest threshold down. With thresholds 100/200/300, a score of 250
        // gives 2 stars.
        if (iLevelPoints >= levelObject.iThreeStarPoint)
        {       
            iStars = 3;
        }
        else if (iLevelPoints >= levelObject.iTwoStarPoint)
        { 
            iStars = 2;
        }
        else if (iLevelPoints >= levelObject.iOneStarPoint)
        { 
            iStars = 1;
        }

        // Each saved best value only rises, and the user totals grow by the gain. For example, a
        // best of 7 coins and 10 coins now adds 3 to iTotalCoins; points and stars work the same
        // way.
        if (iLvlCoins > levelSaveObj.iEarnedCoins)
        {
            UserSettings.instance.iTotalCoins += iLvlCoins - levelSaveObj.iEarnedCoins;
            levelSaveObj.iEarnedCoins = iLvlCoins;
        }
        // The finish time is overwritten on every run, even a slower one.
        levelSaveObj.fFinishTime = fLvlTime;
        if (iLevelPoints > levelSaveObj.iEarnedPoints)
        {
            UserSettings.instance.iTotalPoints += iLevelPoints - levelSaveObj.iEarnedPoints;
            levelSaveObj.iEarnedPoints = iLevelPoints;
        }
        if (iStars > levelSaveObj.iEarnedStars)
        { 
             UserSettings.instance.iTotalStars += iStars - levelSaveObj.iEarnedStars;
             levelSaveObj.iEarnedStars = iStars;
        }

        levelSaveObj.iLevelCoinCount = iLevelTotalCoins;
        
        levelSaveObj.SaveLevelSettings();
        UserSettings.SaveSettings();

        iOneStarPoints = levelObject.iOneStarPoint;
        iTwoStarPoints = levelObject.iTwoStarPoint;
        iThreeStarPoints = levelObject.iThreeStarPoint;

        txOneStPoints.text = iOneStarPoints.ToString();
        txTwoStPoints.text = iTwoStarPoints.ToString();
        txThreeStPoints.text = iThreeStarPoints.ToString();

        // The number of achievements InitMngr returns decides what Update and
        // BtnNewAchievementsClick show.
        iAchievementsCount = achivementMngr.InitMngr(this, null).Count;
    }

    public void BtnReplayClick()
    {
        UserSettings.LoadLevel();
    }

    public void BtnNextClick()
    {
        UserSettings.LoadNextLevel();
    }

    public void BtnMenuClick()
    {
        Application.LoadLevel("Menu");
    }

    public void BtnNewAchievementsClick()
    {
        achivementMngr.gameObject.SetActive(true);
        if (iAchievementsCount > 0)
        {
            achivementMngr.ShowUnlockedAchivement();
        }
        else
        {
            achivementMngr.ShowAchivementList();
        }
    }
}
