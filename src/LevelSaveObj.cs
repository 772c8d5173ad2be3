/*
 * Loads and saves one level's progress in PlayerPrefs, using keys that end in the house, floor,
 * room and level indices. The constructor reads each value, recomputes GetCheck from the loaded
 * progress and compares it with the stored check; if they differ, progress is zeroed and the level
 * is locked. SaveLevelSettings writes the values together with a new check.
 */
using UnityEngine;

public class LevelSaveObj 
{
	public int iHouse;
	public int iFloor;
	public int iRoom;
	public int iLevel;

	public bool bLocked;

	public int iEarnedCoins;
	public int iEarnedPoints;
	public int iEarnedStars;
	public float fFinishTime;

	public int iLevelCoinCount = -1;

	public LevelSaveObj(int iHouseNo, int iFloorNo, int iRoomNo, int iLevelNo)
	{
		iHouse = iHouseNo;
		iFloor = iFloorNo;
		iRoom = iRoomNo;
		iLevel = iLevelNo;

		iEarnedCoins = PlayerPrefs.GetInt (GetKeyName ("iEarnedCoins"), 0);
		iEarnedPoints = PlayerPrefs.GetInt (GetKeyName ("iEarnedPoints"), 0);
		iEarnedStars = PlayerPrefs.GetInt (GetKeyName ("iEarnedStars"), 0);
		fFinishTime = PlayerPrefs.GetFloat (GetKeyName ("fFinishTime"), 0);

		// A missing key defaults to 1, so levels with no saved data start locked; level 0 is
		// always unlocked.
		bLocked = PlayerPrefs.GetInt (GetKeyName ("bLocked"), 1) == 1;
		if (iLevel == 0) {
			bLocked = false;
		}

		iLevelCoinCount= PlayerPrefs.GetInt (GetKeyName ("iLevelCoinCount"), -1);

		int checkNo = PlayerPrefs.GetInt (GetKeyName ("iLvlSaveObj"), 0);
		int valNo = GetCheck (iEarnedCoins, iEarnedPoints, iEarnedStars, (int)fFinishTime);
		if (checkNo != valNo) {
			iEarnedCoins = 0;
			iEarnedPoints = 0;
			iEarnedStars = 0;
			fFinishTime = 0;
			// iLevelCoinCount is not part of the check, so it keeps its loaded value.
			bLocked = true;
			if (iLevel == 0) {
				bLocked = false;
			}
		}
	}

	int GetCheck(int iC, int iP, int iS, int iF)
	{
		// Example: house 0, floor 1, room 2, level 3, with 5 coins, 100 points, 2 stars and time
		// 12: 37, minus 3 gives 34, plus 125 gives 159, minus 4 gives 155.
		int iCheck = iHouse * 6 + iFloor * 4 + iRoom * 6 + iLevel * 7;

		iCheck -= iHouse % 2;
		iCheck -= iFloor % 3;
		iCheck -= iRoom % 4;
		iCheck -= iLevel % 3;

		iCheck += iC;
		iCheck += iP;
		iCheck += iS * 4;
		iCheck += iF;

		iCheck -= iC % 2;
		iCheck -= iP % 3;
		iCheck -= iS % 2;
		iCheck -= iF % 5;

		return iCheck;
	}

	string GetKeyName(string sKey)
	{
		return sKey + "_" + iHouse.ToString () + "_" + iFloor.ToString () + "_" + iRoom.ToString () + "_" + iLevel.ToString ();
	}

	public void SaveLevelSettings()
	{
		PlayerPrefs.SetInt (GetKeyName ("iEarnedCoins"), iEarnedCoins);
		PlayerPrefs.SetInt (GetKeyName ("iEarnedPoints"), iEarnedPoints);
		PlayerPrefs.SetInt (GetKeyName ("iEarnedStars"), iEarnedStars);
		PlayerPrefs.SetFloat (GetKeyName ("fFinishTime"), fFinishTime);
		PlayerPrefs.SetInt (GetKeyName ("bLocked"), bLocked ? 1 : 0);

		PlayerPrefs.SetInt (GetKeyName ("iLevelCoinCount"), iLevelCoinCount);

		PlayerPrefs.SetInt (GetKeyName ("iLvlSaveObj"), GetCheck (iEarnedCoins, iEarnedPoints, iEarnedStars, (int)fFinishTime));
	}
}
