/*
 * Sets up one floor's room buttons at start. For every room with a lock label, it asks the level
 * manager how many stars unlock that room and shows that number. It then shows either the lock
 * overlay or the play button, depending on the player's total stars.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuHouse : MonoBehaviour
{
    public int iHouse;
    public int iFloor;

    public List<Button> listBtnPlay;
    public List<Text> listLockedText;
    public List<GameObject> listLocked;


	// Use this for initialization
	void Start ()
    {
	    LevelMngr lvlMngr = GameObject.FindGameObjectWithTag("Player").GetComponent<LevelMngr>();

        // The three lists are read in parallel by room index, so listLocked and listBtnPlay need
        // at least as many entries as listLockedText.
        for (int i = 0; i < listLockedText.Count; i++)
        {
            if (listLockedText[i] == null)
            {
                continue;
            }

            int iStars = lvlMngr.GetRoomStarUnlockCount(iHouse, iFloor, i);

            if (listLockedText[i] != null)
            {
                listLockedText[i].text = "(" + iStars + " stars)";
            }

            if (listLocked[i] != null)
            {
                // Example: with 5 total stars, a 6-star room shows the lock and hides play; at
                // exactly 6 stars the play button appears.
                listLocked[i].gameObject.SetActive(UserSettings.instance.iTotalStars < iStars);
            }

            if (listBtnPlay[i] != null)
            {
                listBtnPlay[i].gameObject.SetActive(UserSettings.instance.iTotalStars >= iStars);
            }
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
