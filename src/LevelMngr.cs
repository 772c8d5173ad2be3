/*
 * Holds a fixed level layout in nested lists indexed house, floor, room, and answers lookups on
 * it. The constructor fills four tables: room counts per floor, floor names, one scene name per
 * house and per-room unlock star values. The getters check only the upper end of each index
 * against the matching table and return 0 or string.Empty past it. GetRoomNo turns a (house,
 * floor, room) triple into a running 1-based room number by summing GetRoomCount over earlier
 * floors. GetLevelObj builds a new LevelObj on each call from a switch over fixed values, filled
 * only for house iOldHouseNo.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMngr : MonoBehaviour 
{
	/// <summary>
	/// Rooms per floor, indexed [house][floor]; house 0 has 4 rooms on floor 0 and 5 on floor 1.
	/// GetHouseCount reads only this list's outer Count, so a new house must be added here as well
	/// as in the other tables.
	/// </summary>
	List<List<int>> listRoomCounts;
	/// <summary>
	/// Per-room values read by GetRoomStarUnlockCount, indexed [house][floor][room]; each inner
	/// list needs one entry per room in listRoomCounts for the two tables to line up.
	/// </summary>
	List<List<List<int>>> listRoomUnlockStarCounts;
	/// <summary>
	/// Names indexed [house][floor], read by GetHouseName.
	/// </summary>
	List<List<string>> listFloorNames;
	/// <summary>
	/// Indexed by house only and read by GetSceneName.
	/// </summary>
	List<string> listSceneNames;

	/// <summary>
	/// The only house index GetLevelObj has data for; any other house gets a LevelObj holding only
	/// its defaults.
	/// </summary>
	int iOldHouseNo = 0;

	/// <summary>
	/// Fills every table with the single house 0. The lists must keep matching shapes, because each
	/// getter indexes its own list with the same house and floor numbers.
	/// </summary>
	public LevelMngr()
	{
		listRoomCounts = new List<List<int>>();

		listFloorNames = new List<List<string>>();
		listSceneNames = new List<string>();
		// House 0 has one scene entry covering both of its floors.
		listSceneNames.Add ("House000");

		// Floor 0 holds 4 rooms and floor 1 holds 5, so GetRoomNo numbers the nine rooms 1 to 9.
		List<int> listTemp = new List<int>();
		listTemp.Add (4);
		listTemp.Add (5);
		listRoomCounts.Add (listTemp);


		// Same floor order as the room counts above.
		List<string> listTempStr = new List<string>(); 
		listTempStr.Add ("Old-Floor 1");
		listTempStr.Add ("Old-Floor 2");
		listFloorNames.Add (listTempStr);

		// One inner list per floor and one entry per room, so the entry counts (4, then 5) must
		// match listRoomCounts.
		listRoomUnlockStarCounts = new List<List<List<int>>>();
		List<List<int>> listRoomUnlockStarTemp = new List<List<int>>();
		// listTemp gets a new list here instead of being cleared, so the list already added to
		// listRoomCounts keeps its values 4 and 5.
		listTemp = new List<int>();
		listTemp.Add (0);
		listTemp.Add (14);
		listTemp.Add (38);
		listTemp.Add (60);
		listRoomUnlockStarTemp.Add (listTemp);
		// Floor 1 carries on rising from floor 0's last value, 60, up to 186 for its fifth room.
		listTemp = new List<int>();
		listTemp.Add (87);
		listTemp.Add (109);
		listTemp.Add (138);
		listTemp.Add (164);
		listTemp.Add (186);
		listRoomUnlockStarTemp.Add (listTemp);


		// The outer index of this list is the house number.
		listRoomUnlockStarCounts.Add (listRoomUnlockStarTemp);
	}

	/// <summary>
	/// Gives 1 with the data built in the constructor.
	/// </summary>
	public int GetHouseCount()
	{
		return listRoomCounts.Count;
	}

	public int GetFloorCount(int iHouse)
	{
		// Only the upper bound is checked: a house past the last one returns 0, while a negative
		// index reaches the List indexer and throws ArgumentOutOfRangeException.
		if (iHouse > listRoomCounts.Count - 1) {
			return 0;
		}
		// The floor count is the length of that house's room-count list, not of listFloorNames.
		return listRoomCounts [iHouse].Count;
	}

	/// <summary>
	/// Converts (house, floor, room) into a 1-based room number that runs across all houses. It
	/// sums GetRoomCount for every floor of earlier houses and for each earlier floor of the target
	/// house, then adds the room index and 1. Example: GetRoomNo(0, 1, 2) adds 4 for floor 0, adds
	/// room 2 on floor 1 to reach 6, and returns 7.
	/// </summary>
	public int GetRoomNo(int iHouse, int iFloor, int iRoom)
	{
		int iRoomNo = 0;
		// The target house is included; houses past the table have a floor count of 0 and add
		// nothing.
		for(int ih = 0; ih < (iHouse+1); ih++)
		{

			// Each house contributes exactly the floors GetFloorCount reports for it.
			for(int if2 = 0; if2 < GetFloorCount (ih); if2++)
			{
				// True for every floor of an earlier house and for earlier floors of the target
				// house; those floors add their whole room counts.
				if(ih < iHouse || if2 < iFloor)
				{
					iRoomNo += GetRoomCount (ih, if2);
				}
				else
				{
					// Reached only at the target floor; break then leaves the floor loop, so later
					// floors are not counted. If iFloor is at or past the floor count this branch
					// never runs and iRoom is ignored: GetRoomNo(0, 5, 0) returns 4 + 5 + 1 = 10.
					iRoomNo += iRoom;
					break;

				}
			}
		}

		// Pre-increment makes the result 1-based, so room 0 of floor 0 is 1.
		return ++iRoomNo;
	}

	public int GetRoomCount(int iHouse, int iFloor)
	{
		// Both indices must be non-negative; only values past the end are caught.
		if (iHouse > listRoomCounts.Count - 1) {
			return 0;
		}
		if (iFloor > listRoomCounts[iHouse].Count - 1) {
			return 0;
		}
		// Example: (0, 1) returns 5 and (0, 2) returns 0.
		return listRoomCounts [iHouse] [iFloor];
	}

	/// <summary>
	/// Returns 9 whatever the arguments, which matches the level cases 0 to 8 that GetLevelObj
	/// defines in each room.
	/// </summary>
	public int GetLevelCount(int iHouse, int iFloor, int iRoom)
	{
		return 9;
	}

	/// <summary>
	/// Reads listFloorNames, so (0, 1) gives "Old-Floor 2"; either index past the table gives
	/// string.Empty.
	/// </summary>
	public string GetHouseName(int iHouse, int iFloor)
	{
		if (iHouse > listFloorNames.Count - 1) {
			return string.Empty;
		}
		if (iFloor > listFloorNames[iHouse].Count - 1) {
			return string.Empty;
		}
		return listFloorNames [iHouse] [iFloor];
	}

	/// <summary>
	/// House 0 gives "House000"; any higher house gives string.Empty.
	/// </summary>
	public string GetSceneName(int iHouse)
	{
		if (iHouse > listSceneNames.Count - 1) {
			return string.Empty;
		}
		return listSceneNames [iHouse];
	}

	/// <summary>
	/// Checks the house, floor and room bounds in turn and returns 0 as soon as one is past its
	/// list. Room 0 of floor 0 also stores 0, so a 0 result cannot tell that room apart from an
	/// out-of-range one. Example: (0, 1, 2) returns 138.
	/// </summary>
	public int GetRoomStarUnlockCount(int iHouse, int iFloor, int iRoom)
	{

		if (iHouse > listRoomUnlockStarCounts.Count - 1) {
			return 0;
		}
		if (iFloor > listRoomUnlockStarCounts[iHouse].Count - 1) {
			return 0;
		}

		if (iRoom > listRoomUnlockStarCounts [iHouse] [iFloor].Count - 1) {
			return 0;
		}

		return listRoomUnlockStarCounts [iHouse] [iFloor] [iRoom];
	}

	/// <summary>
	/// Builds a LevelObj for one level from fixed values, chosen by nested floor, room and level
	/// tests. Each listed case sets iLevelNo, iLevelTime and the three star point values; only some
	/// also set sLevelInfo, bPathVisible or their own iRecoModel. In every case iLevelNo equals
	/// (GetRoomNo(house, floor, room) - 1) * 9 + iLevel + 1; for example floor 1, room 2, level 0
	/// gives 6 * 9 + 1 = 55.
	/// </summary>
	public LevelObj GetLevelObj(int iHouse, int iFloor, int iRoom, int iLevel)
	{
		LevelObj lvlObj = new LevelObj ();
		// Kept for any input that no block below handles. Such a call returns zero level values,
		// string.Empty info and bPathVisible true.
		lvlObj.iRecoModel = 1;
		// Houses other than iOldHouseNo skip every block and return the object as set above.
		if (iHouse == iOldHouseNo) {
			

			// Floor 0 has rooms 0 to 3, matching its room count of 4; the room tests are separate
			// ifs, but only one of them can match a given iRoom.
			if (iFloor == 0) {
				if (iRoom == 0) {
					lvlObj.iRecoModel = 1;
					// Level indices run 0 to 8; any other index matches no case and returns
					// iRecoModel 1 with all level values 0.
					switch (iLevel) {
					case 0:
						lvlObj.iLevelNo = 1;
						lvlObj.iLevelTime = 99;
						lvlObj.iOneStarPoint = 25;
						lvlObj.iTwoStarPoint = 50;
						lvlObj.iThreeStarPoint = 75;
						// Only four cases set sLevelInfo: this one, level 1 here, room 1 level 7
						// and floor 1 room 0 level 4. All other levels keep string.Empty.
						lvlObj.sLevelInfo = "Follow the green path.\nW : Wind, C:Calibrate, P:Pause";
						// Level 0 is the only case in this room that replaces the room's
						// iRecoModel, setting it to 0.
						lvlObj.iRecoModel = 0;
						break;
					case 1:
						lvlObj.iLevelNo = 2;
						lvlObj.iLevelTime = 99;
						lvlObj.iOneStarPoint = 50;
						lvlObj.iTwoStarPoint = 250;
						lvlObj.iThreeStarPoint = 300;
						lvlObj.sLevelInfo = "Don't forget to buy new planes.";
						break;
					case 2:
						lvlObj.iLevelNo = 3;
						lvlObj.iLevelTime = 60;
						lvlObj.iOneStarPoint = 100;
						lvlObj.iTwoStarPoint = 200;
						lvlObj.iThreeStarPoint = 250;
						break;
					case 3:
						lvlObj.iLevelNo = 4;
						lvlObj.iLevelTime = 60;
						lvlObj.iOneStarPoint = 50;
						lvlObj.iTwoStarPoint = 200;
						lvlObj.iThreeStarPoint = 300;
						break;
					case 4:
						lvlObj.iLevelNo = 5;
						lvlObj.iLevelTime = 60;
						lvlObj.iOneStarPoint = 50;
						lvlObj.iTwoStarPoint = 100;
						lvlObj.iThreeStarPoint = 320;
						break;
					case 5:
						lvlObj.iLevelNo = 6;
						lvlObj.iLevelTime = 60;
						lvlObj.iOneStarPoint = 50;
						lvlObj.iTwoStarPoint = 100;
						lvlObj.iThreeStarPoint = 250;
						break;
					case 6:
						lvlObj.iLevelNo = 7;
						lvlObj.iLevelTime = 40;
						lvlObj.iOneStarPoint = 50;
						lvlObj.iTwoStarPoint = 100;
						lvlObj.iThreeStarPoint = 200;
						break;
					case 7:
						lvlObj.iLevelNo = 8;
						lvlObj.iLevelTime = 25;
						lvlObj.iOneStarPoint = 100;
						lvlObj.iTwoStarPoint = 200;
						lvlObj.iThreeStarPoint = 325;
						break;
					case 8:
						lvlObj.iLevelNo = 9;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 500;
						lvlObj.iTwoStarPoint = 600;
						lvlObj.iThreeStarPoint = 700;
						break;
					}
				}




				// iRecoModel is chosen by level before the switch runs: levels below 4 keep 1,
				// levels 4 and up get 200, and cases 7 and 8 then overwrite it with 2.
				if (iRoom == 1) {
					if(iLevel < 4)
					{
						lvlObj.iRecoModel = 1;
					}
					else
					{
						lvlObj.iRecoModel = 200;
					}
					switch (iLevel) {
					case 0:
						lvlObj.iLevelNo = 10;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 750;
						lvlObj.iTwoStarPoint = 900;
						lvlObj.iThreeStarPoint = 1000;
						break;
					case 1:
						lvlObj.iLevelNo = 11;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 200;
						lvlObj.iTwoStarPoint = 300;
						lvlObj.iThreeStarPoint = 420;
						break;
					case 2:
						lvlObj.iLevelNo = 12;
						lvlObj.iLevelTime = 30;
						lvlObj.iOneStarPoint = 200;
						lvlObj.iTwoStarPoint = 250;
						lvlObj.iThreeStarPoint = 300;
						break;
					case 3:
						lvlObj.iLevelNo = 13;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1000;
						lvlObj.iTwoStarPoint = 1600;
						lvlObj.iThreeStarPoint = 1700;
						break;
					case 4:
						lvlObj.iLevelNo = 14;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 500;
						lvlObj.iTwoStarPoint = 750;
						lvlObj.iThreeStarPoint = 1000;
						break;
					case 5:
						lvlObj.iLevelNo = 15;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 4000;
						lvlObj.iTwoStarPoint = 5000;
						lvlObj.iThreeStarPoint = 5500;
						break;
					case 6:
						lvlObj.iLevelNo = 16;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1000;
						lvlObj.iTwoStarPoint = 1250;
						lvlObj.iThreeStarPoint = 1350;
						break;
					case 7:
						lvlObj.iLevelNo = 17;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 475;
						lvlObj.iTwoStarPoint = 525;
						lvlObj.iThreeStarPoint = 550;
						lvlObj.iRecoModel = 2;
						lvlObj.sLevelInfo = "Handling!Handling!Handling!";
						break;
					case 8:
						lvlObj.iLevelNo = 18;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 900;
						lvlObj.iTwoStarPoint = 950;
						lvlObj.iThreeStarPoint = 1000;
						lvlObj.iRecoModel = 2;
						break;
					}
				}




				// From here on, each room block first sets a room-wide iRecoModel of 200, and
				// cases overwrite it where they list their own value. A level index outside 0 to 8
				// therefore returns 200 with zero level values.
				if (iRoom == 2) {
					lvlObj.iRecoModel = 200;
					switch (iLevel) {
					case 0:
						lvlObj.iLevelNo = 19;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 800;
						lvlObj.iTwoStarPoint = 900;
						lvlObj.iThreeStarPoint = 1000;
						lvlObj.iRecoModel = 2;
						break;
					case 1:
						lvlObj.iLevelNo = 20;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1000;
						lvlObj.iTwoStarPoint = 1400;
						lvlObj.iThreeStarPoint = 1600;
						lvlObj.iRecoModel = 200;
						break;
					case 2:
						lvlObj.iLevelNo = 21;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1250;
						lvlObj.iTwoStarPoint = 1400;
						lvlObj.iThreeStarPoint = 1600;
						break;
					case 3:
						lvlObj.iLevelNo = 22;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 525;
						lvlObj.iTwoStarPoint = 680;
						lvlObj.iThreeStarPoint = 750;
						break;
					case 4:
						lvlObj.iLevelNo = 23;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1000;
						lvlObj.iTwoStarPoint = 1750;
						lvlObj.iThreeStarPoint = 2500;
						lvlObj.iRecoModel = 2;
						break;
					case 5:
						lvlObj.iLevelNo = 24;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1000;
						lvlObj.iTwoStarPoint = 1150;
						lvlObj.iThreeStarPoint = 1250;
						lvlObj.iRecoModel = 220;
						break;
					case 6:
						lvlObj.iLevelNo = 25;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1000;
						lvlObj.iTwoStarPoint = 2000;
						lvlObj.iThreeStarPoint = 3000;
						break;
					case 7:
						lvlObj.iLevelNo = 26;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 500;
						lvlObj.iTwoStarPoint = 600;
						lvlObj.iThreeStarPoint = 650;
						lvlObj.iRecoModel = 2;
						// bPathVisible is only ever set to false; every case that does not set it
						// keeps the LevelObj default of true.
						lvlObj.bPathVisible = false;
						break;
					case 8:
						lvlObj.iLevelNo = 27;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 500;
						lvlObj.iTwoStarPoint = 550;
						lvlObj.iThreeStarPoint = 600;
						lvlObj.iRecoModel = 2;
						break;
					}
				}





				// Level numbers here run 28 to 36, continuing from room 2's 27.
				if(iRoom == 3)
				{
					lvlObj.iRecoModel = 200;
					switch (iLevel) {
					case 0:
						lvlObj.iLevelNo = 28;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1300;
						lvlObj.iTwoStarPoint = 1450;
						lvlObj.iThreeStarPoint = 1500;
						lvlObj.iRecoModel = 2;
						break;
					case 1:
						lvlObj.iLevelNo = 29;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1000;
						lvlObj.iTwoStarPoint = 1100;
						lvlObj.iThreeStarPoint = 1150;
						lvlObj.iRecoModel = 2;
						break;
					case 2:
						lvlObj.iLevelNo = 30;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 400;
						lvlObj.iTwoStarPoint = 460;
						lvlObj.iThreeStarPoint = 480;
						lvlObj.iRecoModel = 200;
						lvlObj.bPathVisible = false;
						break;
					case 3:
						lvlObj.iLevelNo = 31;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 450;
						lvlObj.iTwoStarPoint = 475;
						lvlObj.iThreeStarPoint = 550;
						lvlObj.bPathVisible = false;
						break;
					case 4:
						lvlObj.iLevelNo = 32;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 150;
						lvlObj.iTwoStarPoint = 225;
						lvlObj.iThreeStarPoint = 275;
						lvlObj.iRecoModel = 2;
						break;
					case 5:
						lvlObj.iLevelNo = 33;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 550;
						lvlObj.iTwoStarPoint = 650;
						lvlObj.iThreeStarPoint = 680;
						lvlObj.iRecoModel = 2;
						lvlObj.bPathVisible = false;
						break;
					case 6:
						lvlObj.iLevelNo = 34;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 675;
						lvlObj.iTwoStarPoint = 725;
						lvlObj.iThreeStarPoint = 750;
						lvlObj.iRecoModel = 2;
						lvlObj.bPathVisible = false;
						break;
					case 7:
						lvlObj.iLevelNo = 35;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 10000;
						lvlObj.iTwoStarPoint = 12750;
						lvlObj.iThreeStarPoint = 13000;
						lvlObj.bPathVisible = false;
						break;
					case 8:
						lvlObj.iLevelNo = 36;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 450;
						lvlObj.iTwoStarPoint = 525;
						lvlObj.iThreeStarPoint = 600;
						lvlObj.iRecoModel = 2;
						lvlObj.bPathVisible = false;
						break;
					}
				}
			}
				




			else if (iFloor == 1) {
				// Floor 1 has rooms 0 to 4, matching its room count of 5, and its level numbers
				// continue at 37 after floor 0's 36.
				if (iRoom == 0) {
					lvlObj.iRecoModel = 200;
					switch (iLevel) {
					case 0:
						lvlObj.iLevelNo = 37;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1900;
						lvlObj.iTwoStarPoint = 2100;
						lvlObj.iThreeStarPoint = 2200;
						lvlObj.iRecoModel = 2;
						lvlObj.bPathVisible = false;
						break;
					case 1:
						lvlObj.iLevelNo = 38;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 750;
						lvlObj.iTwoStarPoint = 880;
						lvlObj.iThreeStarPoint = 968;
						lvlObj.iRecoModel = 2;
						lvlObj.bPathVisible = false;
						break;
					case 2:
						lvlObj.iLevelNo = 39;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1750;
						lvlObj.iTwoStarPoint = 1850;
						lvlObj.iThreeStarPoint = 1900;
						lvlObj.iRecoModel = 2;
						lvlObj.bPathVisible = false;
						break;
					case 3:
						lvlObj.iLevelNo = 40;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 450;
						lvlObj.iTwoStarPoint = 500;
						lvlObj.iThreeStarPoint = 550;
						lvlObj.iRecoModel = 2;
						break;
					case 4:
						lvlObj.iLevelNo = 41;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 250;
						lvlObj.iTwoStarPoint = 300;
						lvlObj.iThreeStarPoint = 330;
						lvlObj.iRecoModel = 220;
						lvlObj.sLevelInfo = "This level has special achievement.\nGet 340 points.";
						lvlObj.bPathVisible = false;
						break;
					case 5:
						lvlObj.iLevelNo = 42;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 500;
						lvlObj.iTwoStarPoint = 600;
						lvlObj.iThreeStarPoint = 620;
						lvlObj.iRecoModel = 210;
						lvlObj.bPathVisible = false;
						break;
					case 6:
						lvlObj.iLevelNo = 43;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 450;
						lvlObj.iTwoStarPoint = 500;
						lvlObj.iThreeStarPoint = 550;
						lvlObj.iRecoModel = 2;
						lvlObj.bPathVisible = false;
						break;
					case 7:
						lvlObj.iLevelNo = 44;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 2500;
						lvlObj.iTwoStarPoint = 2600;
						lvlObj.iThreeStarPoint = 2650;
						lvlObj.iRecoModel = 220;
						lvlObj.bPathVisible = false;
						break;
					case 8:
						lvlObj.iLevelNo = 45;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1400;
						lvlObj.iTwoStarPoint = 1550;
						lvlObj.iThreeStarPoint = 1600;
						lvlObj.iRecoModel = 210;
						lvlObj.bPathVisible = false;
						break;
					}
				}
				// Levels 46 to 54.
				if (iRoom == 1) {
					lvlObj.iRecoModel = 200;
					switch (iLevel) {
					case 0:
						lvlObj.iLevelNo = 46;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 550;
						lvlObj.iTwoStarPoint = 630;
						lvlObj.iThreeStarPoint = 660;
						lvlObj.bPathVisible = false;
						break;
					case 1:
						lvlObj.iLevelNo = 47;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 550;
						lvlObj.iTwoStarPoint = 600;
						lvlObj.iThreeStarPoint = 630;
						lvlObj.iRecoModel = 220;
						lvlObj.bPathVisible = false;
						break;
					case 2:
						lvlObj.iLevelNo = 48;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 900;
						lvlObj.iTwoStarPoint = 950;
						lvlObj.iThreeStarPoint = 1000;
						lvlObj.bPathVisible = false;
						break;
					case 3:
						lvlObj.iLevelNo = 49;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 300;
						lvlObj.iTwoStarPoint = 340;
						lvlObj.iThreeStarPoint = 380;
						lvlObj.iRecoModel = 2;
						lvlObj.bPathVisible = false;
						break;
					case 4:
						lvlObj.iLevelNo = 50;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 300;
						lvlObj.iTwoStarPoint = 350;
						lvlObj.iThreeStarPoint = 400;
						lvlObj.iRecoModel = 210;
						lvlObj.bPathVisible = false;
						break;
					case 5:
						lvlObj.iLevelNo = 51;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 75;
						lvlObj.iTwoStarPoint = 110;
						lvlObj.iThreeStarPoint = 114;
						lvlObj.iRecoModel = 210;
						break;
					case 6:
						lvlObj.iLevelNo = 52;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 100;
						lvlObj.iTwoStarPoint = 125;
						lvlObj.iThreeStarPoint = 150;
						lvlObj.iRecoModel = 210;
						break;
					case 7:
						lvlObj.iLevelNo = 53;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 750;
						lvlObj.iTwoStarPoint = 800;
						lvlObj.iThreeStarPoint = 825;
						lvlObj.bPathVisible = false;
						break;
					case 8:
						lvlObj.iLevelNo = 54;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 425;
						lvlObj.iTwoStarPoint = 450;
						lvlObj.iThreeStarPoint = 475;
						lvlObj.iRecoModel = 220;
						lvlObj.bPathVisible = false;
						break;
					}
				}
				// Levels 55 to 63, which includes the example traced at the head of this method.
				if (iRoom == 2) {
					lvlObj.iRecoModel = 200;
					switch (iLevel) {
					case 0:
						lvlObj.iLevelNo = 55;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 125;
						lvlObj.iTwoStarPoint = 150;
						lvlObj.iThreeStarPoint = 170;
						lvlObj.iRecoModel = 210;
						break;
					case 1:
						lvlObj.iLevelNo = 56;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 90;
						lvlObj.iTwoStarPoint = 100;
						lvlObj.iThreeStarPoint = 112;
						lvlObj.iRecoModel = 210;
						break;
					case 2:
						lvlObj.iLevelNo = 57;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 160;
						lvlObj.iTwoStarPoint = 170;
						lvlObj.iThreeStarPoint = 176;
						lvlObj.iRecoModel = 220;
						break;
					case 3:
						lvlObj.iLevelNo = 58;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 2900;
						lvlObj.iTwoStarPoint = 3050;
						lvlObj.iThreeStarPoint = 3100;
						lvlObj.iRecoModel = 210;
						break;
					case 4:
						lvlObj.iLevelNo = 59;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 500;
						lvlObj.iTwoStarPoint = 575;
						lvlObj.iThreeStarPoint = 590;
						lvlObj.iRecoModel = 2;
						break;

						
					case 5:
						lvlObj.iLevelNo = 60;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 50;
						lvlObj.iTwoStarPoint = 75;
						lvlObj.iThreeStarPoint = 100;
						lvlObj.iRecoModel = 210;
						break;
					case 6:
						lvlObj.iLevelNo = 61;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1750;
						lvlObj.iTwoStarPoint = 1870;
						lvlObj.iThreeStarPoint = 1900;
						lvlObj.iRecoModel = 210;
						lvlObj.bPathVisible = false;
						break;
					case 7:
						lvlObj.iLevelNo = 62;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 200;
						lvlObj.iTwoStarPoint = 280;
						lvlObj.iThreeStarPoint = 320;
						lvlObj.iRecoModel = 210;
						break;
					case 8:
						lvlObj.iLevelNo = 63;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1250;
						lvlObj.iTwoStarPoint = 1400;
						lvlObj.iThreeStarPoint = 1500;
						lvlObj.iRecoModel = 220;
						break;
					}
				}
				// Values of 300 and 310 for iRecoModel first appear in this block.
				if (iRoom == 3) {
					lvlObj.iRecoModel = 200;
					switch (iLevel) {
					case 0:
						lvlObj.iLevelNo = 64;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1300;
						lvlObj.iTwoStarPoint = 1400;
						lvlObj.iThreeStarPoint = 1500;
						lvlObj.iRecoModel = 300;
						lvlObj.bPathVisible = false;
						break;
					case 1:
						lvlObj.iLevelNo = 65;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 400;
						lvlObj.iTwoStarPoint = 440;
						lvlObj.iThreeStarPoint = 480;
						lvlObj.iRecoModel = 300;
						lvlObj.bPathVisible = false;
						break;
					case 2:
						lvlObj.iLevelNo = 66;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 700;
						lvlObj.iTwoStarPoint = 750;
						lvlObj.iThreeStarPoint = 780;
						lvlObj.iRecoModel = 300;
						lvlObj.bPathVisible = false;
						break;
					case 3:
						lvlObj.iLevelNo = 67;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 1500;
						lvlObj.iTwoStarPoint = 1550;
						lvlObj.iThreeStarPoint = 1600;
						lvlObj.iRecoModel = 300;
						lvlObj.bPathVisible = false;
						break;
					case 4:
						lvlObj.iLevelNo = 68;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 75;
						lvlObj.iTwoStarPoint = 100;
						lvlObj.iThreeStarPoint = 115;
						lvlObj.iRecoModel = 210;
						break;
					case 5:
						lvlObj.iLevelNo = 69;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 50;
						lvlObj.iTwoStarPoint = 62;
						lvlObj.iThreeStarPoint = 68;
						lvlObj.iRecoModel = 210;
						break;
					case 6:
						lvlObj.iLevelNo = 70;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 650;
						lvlObj.iTwoStarPoint = 700;
						lvlObj.iThreeStarPoint = 725;
						lvlObj.iRecoModel = 210;
						lvlObj.bPathVisible = false;
						break;
					case 7:
						lvlObj.iLevelNo = 71;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 200;
						lvlObj.iTwoStarPoint = 225;
						lvlObj.iThreeStarPoint = 250;
						lvlObj.iRecoModel = 310;
						break;
					case 8:
						lvlObj.iLevelNo = 72;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 50;
						lvlObj.iTwoStarPoint = 65;
						lvlObj.iThreeStarPoint = 70;
						lvlObj.iRecoModel = 210;
						break;
					}
				}
				// Only floor 1 has a room 4; GetLevelObj(0, 0, 4, n) matches no floor 0 block and
				// returns the defaults with iRecoModel 1.
				if (iRoom == 4) {
					lvlObj.iRecoModel = 200;
					switch (iLevel) {
					case 0:
						lvlObj.iLevelNo = 73;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 100;
						lvlObj.iTwoStarPoint = 110;
						lvlObj.iThreeStarPoint = 115;
						lvlObj.iRecoModel = 310;
						break;
					case 1:
						lvlObj.iLevelNo = 74;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 120;
						lvlObj.iTwoStarPoint = 130;
						lvlObj.iThreeStarPoint = 135;
						lvlObj.iRecoModel = 310;
						break;
					case 2:
						lvlObj.iLevelNo = 75;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 25;
						lvlObj.iTwoStarPoint = 30;
						lvlObj.iThreeStarPoint = 35;
						lvlObj.iRecoModel = 210;
						break;
					case 3:
						lvlObj.iLevelNo = 76;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 180;
						lvlObj.iTwoStarPoint = 220;
						lvlObj.iThreeStarPoint = 225;
						lvlObj.iRecoModel = 320;
						break;
					case 4:
						lvlObj.iLevelNo = 77;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 50;
						lvlObj.iTwoStarPoint = 65;
						lvlObj.iThreeStarPoint = 70;
						lvlObj.iRecoModel = 320;
						lvlObj.bPathVisible = false;
						break;
					case 5:
						lvlObj.iLevelNo = 78;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 15;
						lvlObj.iTwoStarPoint = 24;
						lvlObj.iThreeStarPoint = 30;
						lvlObj.iRecoModel = 320;
						lvlObj.bPathVisible = false;
						break;
					case 6:
						lvlObj.iLevelNo = 79;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 160;
						lvlObj.iTwoStarPoint = 180;
						lvlObj.iThreeStarPoint = 185;
						lvlObj.iRecoModel = 210;
						lvlObj.bPathVisible = false;
						break;
					case 7:
						lvlObj.iLevelNo = 80;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 25;
						lvlObj.iTwoStarPoint = 35;
						lvlObj.iThreeStarPoint = 40;
						lvlObj.iRecoModel = 210;
						break;
					case 8:
						lvlObj.iLevelNo = 81;
						lvlObj.iLevelTime = 20;
						lvlObj.iOneStarPoint = 58;
						lvlObj.iTwoStarPoint = 62;
						lvlObj.iThreeStarPoint = 64;
						lvlObj.iRecoModel = 210;
						break;
					}
				}
			}
		}
		// A new object is created on each call, so changing the returned object does not affect
		// later lookups.
		return lvlObj;
	}
}
