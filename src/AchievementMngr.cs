/*
 * Builds the full achievement set from the level layout, restores each one's unlocked and shown
 * flags from PlayerPrefs, and drives the new-achievement popup and the paged achievement list.
 * InitMngr must run first. It walks every house, floor and room and creates level-score,
 * total-star and room-unlock goals. Each goal unlocks on the spot if saved progress already meets
 * it. It then sorts the goals into unlocked and locked lists and returns the unlocked-but-unshown
 * ones as a queue. ShowUnlockedAchivement and NewAchivementNextBtnClick consume that queue, paying
 * coins as each is shown. The filter and paging handlers share listActiveAch and the page offset
 * iListFirst.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marker attribute: the constructor ignores its type argument and stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	public MonoPInvokeCallbackAttribute(System.Type type) { }
}

public class AchievementMngr : MonoBehaviour
{
	/// <summary>
	/// Every achievement in build order. The IDs double as PlayerPrefs key suffixes, so they must
	/// stay unique and unchanged across runs.
	/// </summary>
	private List<UserAchievement> listUserAchievement;
	/// <summary>
	/// Queue of achievements that are unlocked but not yet shown; index 0 is the one on screen.
	/// </summary>
	private List<UserAchievement> listNewAchivements;

	[HideInInspector]
	private FinishScreen finishScreen;

	private GameObject goBackScreen;

	LevelMngr lvlMngr;

	public Text txAchievementString;
	public Text txCoinCount;
	public GameObject goNewAch;
	public GameObject goListAch;
	public List<AchListObj> listAchObj;

	public List<UserAchievement> listActiveAch;
	public List<UserAchievement> listUnlockedAch;
	public List<UserAchievement> listLockedAch;

	/// <summary>
	/// Index in listActiveAch of the first visible row; it moves in steps of listAchObj.Count.
	/// </summary>
	private int iListFirst = 0;
	private bool bOnlyUnlocked = false;
	private bool bOnlyLocked = false;
	public Image imgAll;
	public Image imgUnlocked;
	public Image imgLocked;
	public Button btnListNext;
	public Button btnListPrev;

	// Use this for initialization
	void Start()
	{

	}

	/// <summary>
	/// Precondition: an object tagged Player carrying a LevelMngr must exist. Each call rebuilds
	/// every list from scratch and rereads saved state, so flags saved since the last call are
	/// picked up.
	/// </summary>
	public List<UserAchievement> InitMngr(FinishScreen finishScr, GameObject backScreen)
	{
		goNewAch.gameObject.SetActive(false);
		goListAch.gameObject.SetActive(false);

		lvlMngr = GameObject.FindGameObjectWithTag("Player").GetComponent<LevelMngr>();

		finishScreen = finishScr;
		goBackScreen = backScreen;

		//Achievement's ID = DON'T BE SAME

		listUserAchievement = new List<UserAchievement>();

		// There are three ID ranges: level-score goals count up from 1, room unlocks from 1001 and
		// total-star goals from 5001, each pre-incremented before use. Adding goals must not push
		// one range into the next, or two achievements would share saved keys.
		int iAchivementId = 0;
		int iEarnedCoinId = 1000;
		int iTotalStarUnlockId = 5000;
		int iRoomUnlockAchId = 5;

		for (int iHouse = 0; iHouse < lvlMngr.GetHouseCount(); iHouse++)
		{
			for (int iFloor = 0; iFloor < lvlMngr.GetFloorCount(iHouse); iFloor++)
			{
				for (int iRoom = 0; iRoom < lvlMngr.GetRoomCount(iHouse, iFloor); iRoom++)
				{
					// Only rooms that need stars get a room-unlock goal. iRoomUnlockAchId starts
					// at 5 and rises for every room, goal or not, so the first room pays 5*100+150
					// = 650 coins and the third pays 850.
					if (lvlMngr.GetRoomStarUnlockCount(iHouse, iFloor, iRoom) > 0)
					{
						//Room UnlockCountAchievement
						NewUsAchRoomUnlock(++iEarnedCoinId, iHouse, iFloor, iRoom, lvlMngr.GetRoomStarUnlockCount(iHouse, iFloor, iRoom), iRoomUnlockAchId * 100 + 150);
					}
					iRoomUnlockAchId++;

						// The hand-placed goals for house 0 sit between its rooms so the list
						// reads in play order; other houses get only room-unlock goals.
						if (iHouse == 0)
						{
							if (iFloor == 0)
							{
								if (iRoom == 0)
								{
									// A negative point target means finishing the level. The
									// returned object is already in listUserAchievement, so
									// replacing its text here changes the listed entry.
									NewUsAchLevelPoints(++iAchivementId, 0, 0, 0, 0, -1, 25).sUserString = "Finish Level 1";
									NewUsAchLevelPoints(++iAchivementId, 0, 0, 0, 3, 360, 100);
									NewUsAchLevelPoints(++iAchivementId, 0, 0, 0, 4, 350, 50);
									NewUsAchTotalStar(++iTotalStarUnlockId, 10, 250);
									NewUsAchTotalStar(++iTotalStarUnlockId, 25, 250);
									NewUsAchLevelPoints(++iAchivementId, 0, 0, 0, 8, 975, 50);
								}
								else if (iRoom == 1)
								{
									NewUsAchLevelPoints(++iAchivementId, 0, 0, 1, 1, 500, 50);
									NewUsAchTotalStar(++iTotalStarUnlockId, 35, 250);
									NewUsAchLevelPoints(++iAchivementId, 0, 0, 1, 8, 1050, 150);
								}
								else if (iRoom == 2)
								{
									NewUsAchLevelPoints(++iAchivementId, 0, 0, 2, 0, 1150, 250);
									NewUsAchTotalStar(++iTotalStarUnlockId, 60, 250);
									NewUsAchLevelPoints(++iAchivementId, 0, 0, 2, 7, 700, 250);
								}
								else if (iRoom == 3)
								{
									NewUsAchLevelPoints(++iAchivementId, 0, 0, 3, 2, 510, 250);
									NewUsAchTotalStar(++iTotalStarUnlockId, 85, 1250);
									NewUsAchLevelPoints(++iAchivementId, 0, 0, 3, 4, 300, 250);
								}
							}
							else if (iFloor == 1)
							{
								if (iRoom == 0)
								{
									NewUsAchLevelPoints(++iAchivementId, 0, 1, 0, 1, 1000, 250);
									NewUsAchTotalStar(++iTotalStarUnlockId, 100, 1250);
									NewUsAchLevelPoints(++iAchivementId, 0, 1, 0, 3, 600, 1500);
								}
								else if (iRoom == 1)
								{
									NewUsAchLevelPoints(++iAchivementId, 0, 1, 1, 2, 1050, 250);
									NewUsAchTotalStar(++iTotalStarUnlockId, 125, 1250);
									NewUsAchLevelPoints(++iAchivementId, 0, 1, 1, 4, 434, 250);
								}
								else if (iRoom == 2)
								{
									NewUsAchLevelPoints(++iAchivementId, 0, 1, 2, 0, 180, 500);
									NewUsAchTotalStar(++iTotalStarUnlockId, 140, 1250);
									NewUsAchLevelPoints(++iAchivementId, 0, 1, 2, 1, 120, 500);
									NewUsAchTotalStar(++iTotalStarUnlockId, 160, 1250);
									NewUsAchLevelPoints(++iAchivementId, 0, 1, 2, 4, 600, 500);
									NewUsAchLevelPoints(++iAchivementId, 0, 1, 2, 5, 110, 500);
								}
								else if (iRoom == 3)
								{
									NewUsAchTotalStar(++iTotalStarUnlockId, 170, 5000);
									NewUsAchTotalStar(++iTotalStarUnlockId, 180, 5000);
									NewUsAchTotalStar(++iTotalStarUnlockId, 185, 5000);
								}
								else if (iRoom == 4)
								{
									NewUsAchTotalStar(++iTotalStarUnlockId, 190, 5000);
									NewUsAchTotalStar(++iTotalStarUnlockId, 195, 5000);
									NewUsAchTotalStar(++iTotalStarUnlockId, 200, 10000);
								}
							}
						}
				}
			}
		}

		listNewAchivements = new List<UserAchievement>();
		listUnlockedAch = new List<UserAchievement>();
		listLockedAch = new List<UserAchievement>();

		// Splits every goal into the filter lists and queues those that are unlocked but not
		// marked shown. These lists are not rebuilt when an achievement is later shown.
		foreach (var item in listUserAchievement)
		{
			if (item.bUnlocked) //in the list
				listUnlockedAch.Add(item);
			else
				listLockedAch.Add(item);

			if (!item.bUnlocked)//in the list
				continue;	
			if (item.bUnlocked && item.bShown)//in the list
				continue;

			listNewAchivements.Add(item);
		}


		return listNewAchivements;
	}

	/// <summary>
	/// Reads the shown flag and its stored check value. If the check differs from the one
	/// recomputed from the ID and flag, the flag counts as false, so a missing check key (read as
	/// 0) also reads as not shown.
	/// </summary>
	private bool IsAchievementShown(int iAchivementId)
	{
		bool bShown = GetPlayerPrefsBool("AchShown_" + iAchivementId.ToString(), false);
		int iSaveCheck = PlayerPrefs.GetInt("iAchShown_" + iAchivementId.ToString(), 0);

		int iCheck = GetAchShownCheck(iAchivementId, bShown);

		if (iCheck == iSaveCheck)
			return bShown;

		return false;
	}

	/// <summary>
	/// Same scheme as IsAchievementShown with its own keys and check formula; a mismatch reads as
	/// locked.
	/// </summary>
	private bool IsAchievementUnlocked(int iAchivementId)
	{
		bool bUnlocked = GetPlayerPrefsBool("AchUnlocked_" + iAchivementId.ToString(), false);
		int iSaveCheck = PlayerPrefs.GetInt("iAchUnlocked_" + iAchivementId.ToString(), 0);

		int iCheck = GetAchLockCheck(iAchivementId, bUnlocked);

		if (iCheck == iSaveCheck)
			return bUnlocked;

		return false;
	}

	private bool GetPlayerPrefsBool(string sKey, bool bDefault)
	{
		// 2 marks a missing key so the caller's default applies; any stored value other than 1
		// reads as false.
		int iVal = PlayerPrefs.GetInt(sKey, 2);

		if (iVal == 2)
			return bDefault;
		else if (iVal == 1)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Derives the check from the ID and flag. Example, ID 1 not shown: 1+492 = 493, plus 493%2=1,
	/// 493%6=1 and 493%7=3, minus 493%3=1, gives 497.
	/// </summary>
	private int GetAchShownCheck(int iAchivementId, bool bShown)
	{
		int iCheck = iAchivementId + 492;

		if (bShown)
			iCheck += 105;

		iCheck += iCheck % 2 + iCheck % 6 + iCheck % 7 - iCheck % 3;
		return iCheck;
	}

	/// <summary>
	/// Same shape as GetAchShownCheck with different constants, so the two checks for one ID
	/// differ.
	/// </summary>
	private int GetAchLockCheck(int iAchivementId, bool bUnlocked)
	{
		int iCheck = iAchivementId + 836;

		if (bUnlocked)
			iCheck += 165;

		iCheck += iCheck % 4 + iCheck % 8 + iCheck % 9 - iCheck % 3;
		return iCheck;
	}

	/// <summary>
	/// Writes each flag together with its matching check so the next read passes; changing a flag
	/// without its check would make it read as false.
	/// </summary>
	private void SaveAchievement(UserAchievement ach)
	{
		PlayerPrefs.SetInt("iAchShown_" + ach.iAchievementId.ToString(), GetAchShownCheck(ach.iAchievementId, ach.bShown));
		PlayerPrefs.SetInt("iAchUnlocked_" + ach.iAchievementId.ToString(), GetAchLockCheck(ach.iAchievementId, ach.bUnlocked));

		PlayerPrefs.SetInt("AchShown_" + ach.iAchievementId.ToString(), (ach.bShown) ? 1 : 0);
		PlayerPrefs.SetInt("AchUnlocked_" + ach.iAchievementId.ToString(), (ach.bUnlocked) ? 1 : 0);
	}

	/// <summary>
	/// Returns a new object holding only the saved state; callers fill in type, text and reward.
	/// </summary>
	private UserAchievement GetAchievement(int iAchievementId)
	{
		return new UserAchievement() {
			iAchievementId = iAchievementId,
			bShown = IsAchievementShown(iAchievementId),
			bUnlocked = IsAchievementUnlocked(iAchievementId)
		};
	}

	private void AchievementUnlocked(UserAchievement ach)
	{
		ach.bUnlocked = true;
		SaveAchievement(ach);
	}

	/// <summary>
	/// Pays the reward when the achievement is displayed rather than when it unlocks, then marks it
	/// unlocked and shown and saves it. Non-coin types pay nothing and only log.
	/// </summary>
	private void AchievementShown(UserAchievement ach)
	{
		switch (ach.earningsType)
		{
			case UserAchievement.EarningsTypes.Coin:
				{
					UserSettings.instance.iTotalCoins += ach.iEarningsCoins;
					UserSettings.SaveSettings();
				}
				break;
			default:
				{
					Debug.Log("Check here AchievementShown->AchievementShown");
				}
				break;
		}

		ach.bUnlocked = true;
		ach.bShown = true;
		SaveAchievement(ach);
	}

	/// <summary>
	/// Creates a score goal for one level and unlocks it at once if saved progress already meets
	/// it, then appends it to listUserAchievement. Example: a target of 360 unlocks once the
	/// level's saved iEarnedPoints reaches 360.
	/// </summary>
	private UserAchievement NewUsAchLevelPoints(int iAchivementId, int iHouse, int iFloor, int iRoom, int iLevel, int iLevelPoint, int iEarningCoins)
	{
		UserAchievement ach = GetAchievement(iAchivementId);
		ach.achievementType = UserAchievement.AchievementTypes.LevelPoint;
		ach.earningsType = UserAchievement.EarningsTypes.Coin;

		LevelObj lObj = lvlMngr.GetLevelObj(iHouse, iFloor, iRoom, iLevel);

		ach.sUserString = "Get " + iLevelPoint.ToString() + " points on Level : " + lObj.iLevelNo.ToString();
		ach.iHouse = iHouse;
		ach.iFloor = iFloor;
		ach.iRoom = iRoom;
		ach.iLevel = iLevel;
		ach.iLevelPoint = iLevelPoint;
		ach.iEarningsCoins = iEarningCoins;

		if (!ach.bUnlocked)
		{
			LevelSaveObj lvlSaveObj = new LevelSaveObj(iHouse, iFloor, iRoom, iLevel);

			// For a finish-level goal, the position after this level is computed and the goal
			// unlocks once that save record is no longer locked.
			if (ach.iLevelPoint < 0)//FinishLevel
			{
				int iNextHouse = iHouse;
				int iNextFloor = iFloor;
				int iNextRoom = iRoom;
				int iNextLevel = iLevel;

				UserSettings.NextLevelVars(ref iNextHouse, ref iNextRoom, ref iNextFloor, ref iNextLevel);
				LevelSaveObj lvlSaveObjNextLevel = new LevelSaveObj(iNextHouse, iNextRoom, iNextFloor, iNextLevel);

				if (lvlSaveObjNextLevel.bLocked == false)
					AchievementUnlocked(ach);
			}
			else if (lvlSaveObj.iEarnedPoints >= ach.iLevelPoint)
			{
				AchievementUnlocked(ach);
			}
		}

		listUserAchievement.Add(ach);
		return ach;
	}

	/// <summary>
	/// Unlocks when UserSettings' total star count reaches iUnlockStar; the check runs only while
	/// the list is built.
	/// </summary>
	private UserAchievement NewUsAchTotalStar(int iAchivementId, int iUnlockStar, int iEarningCoins)
	{
		UserAchievement ach = GetAchievement(iAchivementId);
		ach.achievementType = UserAchievement.AchievementTypes.TotalStar;
		ach.earningsType = UserAchievement.EarningsTypes.Coin;

		ach.sUserString = "Get " + iUnlockStar.ToString() + " star";
		ach.iTotalStar = iUnlockStar;
		ach.iEarningsCoins = iEarningCoins;

		if (!ach.bUnlocked)
		{
			if (UserSettings.instance.iTotalStars >= ach.iTotalStar)
				AchievementUnlocked(ach);
		}

		listUserAchievement.Add(ach);
		return ach;
	}

	/// <summary>
	/// A room-unlock goal is a total-star goal whose threshold is the room's star requirement; only
	/// its text differs.
	/// </summary>
	private void NewUsAchRoomUnlock (int iAchivementId, int iHouse, int iFloor, int iRoom, int iUnlockStar, int iEarningCoins)
	{
		UserAchievement ach = NewUsAchTotalStar(iAchivementId, iUnlockStar, iEarningCoins);
		ach.sUserString = "Unlock room " + lvlMngr.GetRoomNo(iHouse, iFloor, iRoom);
	}

	/// <summary>
	/// Fills the fixed row objects from listActiveAch starting at iListFirst and hides rows past
	/// the end. Example: 5 rows, 12 entries, iListFirst 10 gives rows 0-1 showing entries 10 and 11
	/// and rows 2-4 hidden. Next stays hidden because 10 &lt; 12-5 = 7 is false, and Prev shows.
	/// </summary>
	public void ShowList()
	{
		int iPlace = -1;
		for (int j = iListFirst; j < iListFirst + listAchObj.Count; j++)
		{
			iPlace++;

			if (j > listActiveAch.Count - 1)
			{
				listAchObj[iPlace].gameObject.SetActive(false);
				continue;
			}
			else
			{
				listAchObj[iPlace].gameObject.SetActive(true);
				listAchObj[iPlace].SetAchievement(listActiveAch[j]);
			}
		}

		btnListPrev.gameObject.SetActive(iListFirst > 0);
		btnListNext.gameObject.SetActive(iListFirst < listActiveAch.Count - listAchObj.Count);
	}

	private void SetListTypeButtons()
	{
		imgAll.gameObject.SetActive(!bOnlyUnlocked && !bOnlyLocked);
		imgLocked.gameObject.SetActive(bOnlyLocked);
		imgUnlocked.gameObject.SetActive(bOnlyUnlocked);
	}

	public void ShowAchivementList()
	{
		bOnlyUnlocked = false;
		bOnlyLocked = false;
		SetListTypeButtons();

		goNewAch.gameObject.SetActive(false);
		goListAch.gameObject.SetActive(true);

		// Assigns the same list object, not a copy.
		listActiveAch = listUserAchievement;

		iListFirst = 0;
		ShowList();
	}

	/// <summary>
	/// Precondition: listNewAchivements is not empty. Displaying an achievement credits its coins
	/// immediately.
	/// </summary>
	public void ShowUnlockedAchivement()
	{
		goNewAch.gameObject.SetActive(true);
		goListAch.gameObject.SetActive(false);

        UserAchievement ach = listNewAchivements[0];
        txAchievementString.text = ach.sUserString;
        txCoinCount.text = ach.iEarningsCoins.ToString();

        AchievementShown(ach);
	}

	/// <summary>
	/// Drops the entry just displayed. The finish screen refreshes its coin display only after
	/// AchievementShown has already added the coins.
	/// </summary>
	public void NewAchivementNextBtnClick()
	{
		listNewAchivements.RemoveAt(0);
		finishScreen.UpdateUserCoinAndCounts();

		if (listNewAchivements.Count > 0)
		{
			ShowUnlockedAchivement();
		}
		else
		{
			finishScreen.ActivateMenuButtons();
			this.gameObject.SetActive(false);
		}
	}

	public void ListBackBtnClick()
	{
		// A null finishScreen means InitMngr was given none, so control returns to goBackScreen
		// instead.
		if (finishScreen != null)
		{
			finishScreen.ActivateMenuButtons();
			this.gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(false);
			goBackScreen.SetActive(true);
		}
	}

	private void SetListType()
	{
		if (bOnlyLocked)
		{
			listActiveAch = listLockedAch;
		}
		else if (bOnlyUnlocked)
		{
			listActiveAch = listUnlockedAch;
		}
		else
		{
			listActiveAch = listUserAchievement;
		}

		// Resets to the first page, because the old offset may lie past the end of the new list.
		iListFirst = 0;
		ShowList();

		SetListTypeButtons();
	}

	public void BtnAllClick()
	{
		bOnlyLocked = false;
		bOnlyUnlocked = false;
		SetListType();
	}

	public void BtnOnlyUnlockedClick()
	{
		bOnlyLocked = false;
		bOnlyUnlocked = true;
		SetListType();
	}

	public void BtnOnlyLockedClick()
	{
		bOnlyLocked = true;
		bOnlyUnlocked = false;
		SetListType();
	}

	public void BtnListNextClick()
	{
		// There is no bounds check here. ShowList shows Next only while the following page starts
		// inside the list.
		iListFirst += listAchObj.Count;
		ShowList();
	}

	public void BtnListPrevClick()
	{
		iListFirst -= listAchObj.Count;
		ShowList();
	}
}
