/*
 * Data record for one achievement: id, unlocked and shown flags, a level-point or total-star
 * target, a house, floor, room and level, and a coin reward.
 */
using UnityEngine;

public class UserAchievement
{
	public enum AchievementTypes
	{
		LevelPoint = 0,
		TotalStar = 1,
	}

	public int iAchievementId;
	public bool bUnlocked;
	public bool bShown;
	
	public int iLevelPoint;
	public int iTotalStar;

	public AchievementTypes achievementType;

	public int iHouse;
	public int iRoom;
	public int iFloor;
	public int iLevel;

	public enum EarningsTypes
	{
		Coin = 0,
	}

	public EarningsTypes earningsType;
	public int iEarningsCoins;

	public string sUserString = string.Empty;
}
