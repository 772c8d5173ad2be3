/*
 * Runs the store screen: shows button labels from VallanorStoreMngr, greys out one-time star packs
 * already bought and starts purchases or a restore through SoomlaStore. Clicking a button disables
 * it and swaps its label for a temporary text; Update puts the old label back after the delay and
 * re-runs UpdateButtonStates, which re-enables any pack not recorded as bought.
 */
using System;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public class StoreScr : MonoBehaviour
{
    private VallanorStoreMngr vallanorStoreMngr;

    public Text txBtnFiveStar;
    public Text txBtnFifteenStar;
    public Text txBtnThirtyStar;
    public Text txBtnRestore;

    public Button btnFiveStar;
    public Button btnFifteenStar;
    public Button btnThirtyStar;
    public Button btnRestore;

    /// <summary>
    /// Three parallel lists, one entry per temporary label: the Text, the text to restore and
    /// seconds left; one index refers to the same label in each.
    /// </summary>
    private List<Text> listTxAnim;
    private List<String> listTxTextAnim;
    private List<float> listAnimTimeRem;

    private void Start()
    {
        vallanorStoreMngr = GameObject.FindGameObjectWithTag("VallanorStoreMngr").GetComponent<VallanorStoreMngr>();
        
        listTxAnim = new List<Text>();
        listTxTextAnim = new List<string>();
        listAnimTimeRem = new List<float>();

        UpdateButtonTexts();
        UpdateButtonStates();
    }

    private void Update()
    {
        if (listTxAnim.Count == 0)
            return;

        // Every pending timer counts down each frame, but at most one expired label is restored
        // per frame.
        for (int i = 0; i < listAnimTimeRem.Count; i++)
        {
            listAnimTimeRem[i] -= Time.deltaTime;
        }
        
        for (int i = 0; i < listTxAnim.Count; i++)
        {
            if (listAnimTimeRem[i] > 0f)
                continue;
            
            listTxAnim[i].text = listTxTextAnim[i];
            // Removing from all three lists keeps them aligned; the break stops the loop before it
            // walks on with indices shifted by the removal, so three labels expiring together are
            // restored over three frames.
            listTxAnim.RemoveAt(i);
            listTxTextAnim.RemoveAt(i);
            listAnimTimeRem.RemoveAt(i);
            UpdateButtonStates();

            break;
        }
    }

    public void UpdateButtonTexts()
    {
        // A label keeps its current text when the manager has no string for it.
        if (vallanorStoreMngr.sBtnFiveStar != String.Empty)
            txBtnFiveStar.text = vallanorStoreMngr.sBtnFiveStar;

        if (vallanorStoreMngr.sBtnFifteenStar != String.Empty)
            txBtnFifteenStar.text = vallanorStoreMngr.sBtnFifteenStar;

        if (vallanorStoreMngr.sBtnThirtyStar != String.Empty)
            txBtnThirtyStar.text = vallanorStoreMngr.sBtnThirtyStar;
    }

    /// <summary>
    /// Each pack button is interactable unless IsPurchased finds its record; a bought pack also has
    /// its Animation stopped, scale reset to 1 and text greyed. The restore button is re-enabled on
    /// every call.
    /// </summary>
    public void UpdateButtonStates()
    {
        btnFiveStar.interactable = !IsPurchased(VallanorStoreAssets.vgFiveStarOneTime);
        if (!btnFiveStar.interactable)
        {
            Animation anim = btnFiveStar.gameObject.GetComponent<Animation>();
            if (anim != null)
            {
                anim.Stop();
            }
            btnFiveStar.transform.localScale = new Vector3(1f, 1f, 1f);
            txBtnFiveStar.color = Color.gray;
        }

        btnFifteenStar.interactable = !IsPurchased(VallanorStoreAssets.vgFifteenStarOneTime);
        if (!btnFifteenStar.interactable)
        {
            Animation anim = btnFifteenStar.gameObject.GetComponent<Animation>();
            if (anim != null)
            {
                anim.Stop();
            }
            btnFifteenStar.transform.localScale = new Vector3(1f, 1f, 1f);
            txBtnFifteenStar.color = Color.gray;
        }

        btnThirtyStar.interactable = !IsPurchased(VallanorStoreAssets.vgThirtyStarOneTime);
        if (!btnThirtyStar.interactable)
        {
            Animation anim = btnThirtyStar.gameObject.GetComponent<Animation>();
            if (anim != null)
            {
                anim.Stop();
            }
            btnThirtyStar.transform.localScale = new Vector3(1f, 1f, 1f);
            txBtnThirtyStar.color = Color.gray;
        }

        btnRestore.interactable = true;
    }

    /// <summary>
    /// Looks for four integers in PlayerPrefs keyed by the good's ID plus 0 to 3; any one missing,
    /// read as -100000, means not purchased. The first three are combined into a sum that must
    /// equal the fourth.
    /// </summary>
    private bool IsPurchased(VirtualGood vg)
    {
        int p0 = PlayerPrefs.GetInt(vg.ID + "0", -100000);
        if (p0 == -100000)
        {
            return false;
        }

        int k0 = 1048 - p0;
        int p1 = PlayerPrefs.GetInt(vg.ID + "1", -100000);
        if (p1 == -100000)
        {
            return false;
        }

        int k1 = (p1 + p0);
        int p2 = PlayerPrefs.GetInt(vg.ID + "2", -100000);
        if (p2 == -100000)
        {
            return false;
        }

        int k2 = (p2 + p1) - 248;


        int p3 = PlayerPrefs.GetInt(vg.ID + "3", -100000);
        if (p3 == -100000)
        {
            return false;
        }

        int sum = k0 % 3 + k0 % 4 + k1 % 6 + k1 % 5 + k2 % 9 +
                    k0 * 2 + k1 + k2;

        return sum == p3;
    }

    /// <summary>
    /// Saves the current label for Update to restore after fAnimTime seconds, then shows the new
    /// text.
    /// </summary>
    private void SetTextTemporary(Text txNew, float fAnimTime, string sNewText)
    {
        listTxTextAnim.Add(txNew.text);
        listTxAnim.Add(txNew);
        listAnimTimeRem.Add(fAnimTime);

        txNew.text = sNewText;
    }

    /// <summary>
    /// Shows a waiting label for 3 s and disables the button until UpdateButtonStates runs again,
    /// then requests a market purchase by product ID.
    /// </summary>
    public void BtnBuyFiveStarsClick()
    {
        SetTextTemporary(txBtnFiveStar, 3.0f, "Please Wait");
        btnFiveStar.interactable = false;
        SoomlaStore.BuyMarketItem("five_star_one_time", ":)");
    }

    public void BtnBuyFifteenStarsClick()
    {
        SetTextTemporary(txBtnFifteenStar, 3.0f, "Please Wait");
        btnFifteenStar.interactable = false;
        SoomlaStore.BuyMarketItem("fifteen_star_one_time", ":)");
    }

    public void BtnBuyThirtyStarsClick()
    {
        SetTextTemporary(txBtnThirtyStar, 3.0f, "Please Wait");
        btnThirtyStar.interactable = false;
        SoomlaStore.BuyMarketItem("thirty_star_one_time", ":)");
    }

    public void BtnRestorePurchasesClick()
    {
        SetTextTemporary(txBtnRestore, 3.0f, "Please Wait");
        btnRestore.interactable = false;
        SoomlaStore.RestoreTransactions();
    }
}
