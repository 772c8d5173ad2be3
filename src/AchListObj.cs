/*
 * Fills one achievement list row with its text, coin reward and unlocked marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchListObj : MonoBehaviour
{
	public Text txUserInfo;
	public Text txCoins;
	public Image imgUnlocked;

	public void SetAchievement(UserAchievement ach)
	{
		txUserInfo.text = ach.sUserString;
		txCoins.text = ach.iEarningsCoins.ToString();
		imgUnlocked.gameObject.SetActive(ach.bUnlocked);
	}
}
