/*
 * Holds the player's progress (house, floor, room and level position, coin, star and point totals,
 * and a purchase marker) in one persistent component that the static methods reach through
 * instance. Start fills it from PlayerPrefs. SaveSettings writes it back with a checksum from
 * GetCheck, and LoadSettings falls back to defaults when the stored checksum does not match. The
 * navigation methods query a LevelMngr on the object tagged "Player" to pick the next position,
 * check the star requirement and choose the scene to load.
 */
using UnityEngine;


public class UserSettings : MonoBehaviour 
{ 
    public static UserSettings instance;

    public int iModel;
    public int iHouse;
    public int iFloor;
    public int iRoom;
    public int iLevel;

    public int iTotalCoins;
    public int iTotalStars;

    public int iTotalPoints;

    int iPurchase;

    void Awake()
    {
        // Keeps this object across scene loads, so instance still points at live data after
        // LoadLevel switches scenes.
        DontDestroyOnLoad(transform.gameObject);
    }

    public void Start() 
    {
        // Every static member dereferences instance, so none of them may run before this Start has
        // executed.
        instance = gameObject.GetComponent<UserSettings>();
        ResetSettings();
        LoadSettings();
    }

    private static void ResetSettings()
    {
        instance.iModel = 0;
        instance.iHouse = 0;
        instance.iFloor = 0;
        instance.iRoom = 0;
        instance.iLevel = 0;

        instance.iTotalCoins = 0;
        instance.iTotalStars = 0;

        instance.iTotalPoints = 0;

        instance.iPurchase = 148;
    }

    public static bool IsPurchased()
    {
        // True only when the marker equals 194; ResetSettings and the load default both use 148,
        // for which this returns false.
        bool isp = instance.iPurchase == 194;
        return isp;
    }

    public static void SetPurchased()
    {
        instance.iPurchase = 194;
        SaveSettings();
    }

    private static int GetCheck(int iH, int iF, int iR, int iL, int iM, int iTc, int iTp, int iTs)
    {
        // Example: with every position and total at zero and the marker at 148, the first two
        // steps give 0 and the result is 148. The marker is read from instance, so it must already
        // hold the value being checked.
        int check = iH * 3 + iF * 7 + iR * 3 + iL * 8 + iM * 6 + iTc + iTp + iTs;
        check += check % 2 - check % 6 - check % 8 - check % 3 - check % 5 - check % 9;
        check += iH * 2 + iF * 3 + iR * 4 + iL * 5 + instance.iPurchase;

        return check;
    }

    private static void LoadSettings()
    {
        ResetSettings();

        instance.iHouse = PlayerPrefs.GetInt("iHouse", 0);
        instance.iFloor = PlayerPrefs.GetInt("iFloor", 0);
        instance.iRoom = PlayerPrefs.GetInt("iRoom", 0);
        instance.iModel = PlayerPrefs.GetInt("iModel", 0);

        instance.iLevel = PlayerPrefs.GetInt("iLevel", 0);

        instance.iTotalCoins = PlayerPrefs.GetInt("iTotalCoins", 0);
        instance.iTotalPoints = PlayerPrefs.GetInt("iTotalPoints", 0);
        instance.iTotalStars = PlayerPrefs.GetInt("iTotalStars", 0);

        // Loaded before GetCheck runs below, because the checksum includes the marker.
        instance.iPurchase = PlayerPrefs.GetInt("iUsc0", 148);

        // On a fresh install no checksum is stored, so cSum is 0 while GetCheck gives 148 for zero
        // progress. The mismatch resets to defaults, as it does whenever the stored values do not
        // reproduce iUsC.
        int cSum = PlayerPrefs.GetInt("iUsC", 0);
        int iSum = GetCheck(instance.iHouse, instance.iFloor, instance.iRoom, instance.iLevel, instance.iModel, instance.iTotalCoins, instance.iTotalPoints, instance.iTotalStars);
        if (iSum != cSum)
        {
            ResetSettings();
        }
    }

    public static void SaveSettings()
    {
        PlayerPrefs.SetInt("iCheck", 1);

        PlayerPrefs.SetInt("iModel", instance.iModel);
        PlayerPrefs.SetInt("iHouse", instance.iHouse);
        PlayerPrefs.SetInt("iFloor", instance.iFloor);
        PlayerPrefs.SetInt("iRoom", instance.iRoom);

        PlayerPrefs.SetInt("iLevel", instance.iLevel);

        PlayerPrefs.SetInt("iTotalCoins", instance.iTotalCoins);
        PlayerPrefs.SetInt("iTotalPoints", instance.iTotalPoints);
        PlayerPrefs.SetInt("iTotalStars", instance.iTotalStars);

        PlayerPrefs.SetInt("iUsc0", instance.iPurchase);

        // Covers the same eight fields and the marker that LoadSettings verifies; a field added on
        // one side has to be added on the other.
        PlayerPrefs.SetInt("iUsC", GetCheck(instance.iHouse, instance.iFloor, instance.iRoom, instance.iLevel, instance.iModel, instance.iTotalCoins, instance.iTotalPoints, instance.iTotalStars));
    }

    public static void LoadLevel()
    {
        LevelMngr lm = GameObject.FindGameObjectWithTag("Player").GetComponent<LevelMngr>();

        // A player below the room's star requirement goes back to the Menu scene instead of the
        // house's scene.
        if (instance.iTotalStars < lm.GetRoomStarUnlockCount(instance.iHouse, instance.iFloor, instance.iRoom))
        {
            Application.LoadLevel("Menu");
        }
        else
        {
            Application.LoadLevel(lm.GetSceneName(instance.iHouse));
        }
    }

    public static int GetLevelTime()
    {
        LevelMngr lm = GameObject.FindGameObjectWithTag("Player").GetComponent<LevelMngr>();

        LevelObj lobj = lm.GetLevelObj(instance.iHouse, instance.iFloor, instance.iRoom, instance.iLevel);
        return lobj.iLevelTime;
    }

    public static LevelSaveObj GetLevelSaveObj()
    {
        return new LevelSaveObj(instance.iHouse, instance.iFloor, instance.iRoom, instance.iLevel);
    }

    public static LevelSaveObj GetNextLevelSaveObj()
    {
        

        int iL = instance.iLevel;
        int iR = instance.iRoom;
        int iF = instance.iFloor;
        int iH = instance.iHouse;

        NextLevelVars(ref iH, ref iR, ref iF, ref iL);

        return new LevelSaveObj(iH, iF, iR, iL);
    }

    /// <summary>
    /// Advances one level with carry. Levels run 0 to 8 in a room, then rooms, floors and houses
    /// roll over using LevelMngr counts. Example: level 8, room 2, floor 0, with 3 rooms on that
    /// floor and 1 floor in the house, becomes level 0, room 0, floor 0 in the next house. The
    /// parameter order is H, R, F, L, unlike LevelSaveObj's H, F, R, L.
    /// </summary>
    public static void NextLevelVars(ref int iH, ref int iR, ref int iF, ref int iL)
    {
        LevelMngr lm = GameObject.FindGameObjectWithTag("Player").GetComponent<LevelMngr>();

        iL = iL + 1;

        if (iL > 8)
        {
            iL = 0;
            iR = iR + 1;
        }

        if (iR > (lm.GetRoomCount(iH, iF) - 1))
        {
            iR = 0;
            iF = iF + 1;
        }

        if (iF > (lm.GetFloorCount(iH) - 1))
        {
            iF = 0;
            iH = iH + 1;
        }
    }

    public static void LoadNextLevel()
    {
        LevelMngr lm = GameObject.FindGameObjectWithTag("Player").GetComponent<LevelMngr>();

        int iL = instance.iLevel;
        int iR = instance.iRoom;
        int iF = instance.iFloor;
        int iH = instance.iHouse;

        NextLevelVars(ref iH, ref iR, ref iF, ref iL);

        // Past the last house the saved position is left unchanged and the menu loads.
        if (iH > (lm.GetHouseCount() - 1))
        {
            Application.LoadLevel("Menu");
            return;
        }

        if (instance.iTotalStars < lm.GetRoomStarUnlockCount(iH, iF, iR))
        {
            Application.LoadLevel("Menu");
            return;
        }

        // Progress is committed and saved only after both checks pass, so a locked or nonexistent
        // next room leaves the stored position as it was.
        instance.iHouse = iH;
        instance.iFloor = iF;
        instance.iRoom = iR;
        instance.iLevel = iL;
        SaveSettings();

        LoadLevel();
    }
}
