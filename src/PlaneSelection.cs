/*
 * Runs a plane-picking screen over the Player's listPaperFly array, showing one model at a time
 * and switching between Buy and Select for it. Start picks the first plane, preferring the level's
 * recommended plane id and otherwise the saved index, then swaps in an unlocked alternative where
 * one exists. SelectPaperModel is the single refresh point: it sets iModel and updates visibility,
 * labels, buttons and the slider. Lock state lives in PlayerPrefs as a flag plus a check value,
 * and buying writes both.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlaneSelection : MonoBehaviour {

	Player player;
	/// <summary>
	/// Index into player.listPaperFly, not a plane id; UserSettings.iModel stores this same index.
	/// </summary>
	int iModel=0;
	public Button btnPrev;
	public Button btnNext;
	public List<PlaneSelectionObj> listSelectionObj = new List<PlaneSelectionObj>();

	public Text txPrice;
	public Button btnBuySelect;
	public Text txBuySelect;
	public Text txMoreCoins;
	public Text txUserCoins;
	public Text txUserStars;
	public Image imgInvertUpCheck;
	bool bInvertUp=false;

	public Slider sliderSensivity;
	public Text txSensivity;

	void Start () {
		txSensivity.gameObject.SetActive(true);
		player=GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		LevelMngr levelMngr = GameObject.FindGameObjectWithTag("Player").GetComponent<LevelMngr>();
		LevelObj lObj=levelMngr.GetLevelObj(UserSettings.instance.iHouse,UserSettings.instance.iFloor,UserSettings.instance.iRoom,UserSettings.instance.iLevel);

		bInvertUp=PlayerPrefs.GetInt("bInvertUp",0)==1;
		imgInvertUpCheck.gameObject.SetActive(bInvertUp);

		// iRecoModel is a plane id, so it is matched against iPlaneId; -1 means no recommendation.
		if (lObj.iRecoModel!=-1){
			bool bPlaneFound=false;
			for (int i=0;i<player.listPaperFly.Length;i++){
				if (player.listPaperFly[i].iPlaneId==lObj.iRecoModel){
					bPlaneFound=true;
					SelectPaperModel(GetAlternativePaperModel(i));
					break;
				}
			}
			if (!bPlaneFound){
				SelectPaperModel(GetAlternativePaperModel(0));
			}
		}else{
			SelectPaperModel(GetAlternativePaperModel(UserSettings.instance.iModel));
		}
		txUserCoins.text=UserSettings.instance.iTotalCoins.ToString();
		txUserStars.text=UserSettings.instance.iTotalStars.ToString();
	}

	// if current pl.no is not an alternative plane, check if alternative (or their alternative) is unlocked.
	int GetAlternativePaperModel(int iPlaneNo){
		// Recurses through each unlocked alternative, so the result is the last unlocked plane in
		// the chain; an alternative id matching no plane returns index 0.
		int iAlternativePlaneId=player.listPaperFly[iPlaneNo].iPlaneIdAlternative;
		if (iAlternativePlaneId<0)
			return iPlaneNo;
		if (IsPlaneLocked(iAlternativePlaneId))
			return iPlaneNo;
		for (int i=0;i<player.listPaperFly.Length;i++){
			if (player.listPaperFly[i].iPlaneId==iAlternativePlaneId){
				return GetAlternativePaperModel(i);
			}
		}
		return 0;
	}

	int GetModelCheck(int iPid,bool bLocked){
		// Example for iPid 1 unlocked: 824 + 88 + 1 + 1 + 1 = 915, then 915 + 0 + 0 + 6 + 3 = 924.
		int kk = ((iPid) + 823) + ((iPid + 43) * 2) + (iPid % 6) + (iPid % 5) + (iPid % 8);
		if (bLocked){
			kk+=365;
		}
		kk=kk+kk%3+kk%5+kk%9+kk%12;
		return kk;
	}

	bool IsPlaneLocked(int iPid){
		// Plane id 0 is always unlocked and needs no stored keys.
		if (iPid==0) return false;
		// A missing flag counts as locked.
		bool bLocked=PlayerPrefs.GetInt("bPlaneLocked_"+iPid,1)==1;
		int iCheck=PlayerPrefs.GetInt("iPlaneLocked_"+iPid,0);
		// A flag without its matching check value is treated as locked, so both keys must be
		// written together.
		if (GetModelCheck(iPid,bLocked)!=iCheck)
			bLocked=true;
		return bLocked;
	}

	void SelectPaperModel(int iModelNo){
		iModel=iModelNo;
		PaperFly selectedPaperFly=null;
		for (int i=0;i<player.listPaperFly.Length;i++){
			player.listPaperFly[i].gameObject.SetActive(i==iModelNo);
			if (i==iModelNo)
				selectedPaperFly=player.listPaperFly[i];
		}

		// An index outside the array selects nothing and falls back to the first plane.
		if (selectedPaperFly==null){
			Debug.Log("Check here:PlaneSelection->SelectPaperModel");
			SelectPaperModel(0);
			return;
		}
		// Hiding the arrows at either end keeps BtnPrevClick and BtnNextClick from moving iModel
		// out of range.
		btnPrev.gameObject.SetActive(iModelNo!=0);
		btnNext.gameObject.SetActive(iModelNo!=player.listPaperFly.Length-1);

		for (int i=0;i<listSelectionObj.Count;i++){
			listSelectionObj[i].UpdateObj(selectedPaperFly);
		}

		txPrice.text=selectedPaperFly.iPriceCoin.ToString();

		bool bIsLocked=IsPlaneLocked(selectedPaperFly.iPlaneId);
		if (bIsLocked){
			txBuySelect.text="Buy";
			// A locked plane shows Buy only if the player can afford it; otherwise the more-coins
			// text replaces the button.
			btnBuySelect.gameObject.SetActive(UserSettings.instance.iTotalCoins>=selectedPaperFly.iPriceCoin);
		}else{
			txBuySelect.text="Select";
			btnBuySelect.gameObject.SetActive(true);
		}
		txMoreCoins.gameObject.SetActive(!btnBuySelect.gameObject.activeSelf);

		// Sensitivity is stored per plane id, defaulting to 2.5.
		float fSensivity=PlayerPrefs.GetFloat("fSensivity_"+selectedPaperFly.iPlaneId.ToString(),2.5f);
		sliderSensivity.value=fSensivity;
	}

	public void BtnPrevClick(){
		SelectPaperModel(--iModel);
	}

	public void BtnNextClick(){
		SelectPaperModel(++iModel);
	}

	public void BtnSelectAndBuy(){
		PaperFly selectedPaperFly=player.listPaperFly[iModel];
		bool bIsLocked=IsPlaneLocked(selectedPaperFly.iPlaneId);
		if (bIsLocked){
			// Buying writes the unlocked flag and its check value, then the refresh turns the
			// button into Select.
			UserSettings.instance.iTotalCoins-=selectedPaperFly.iPriceCoin;
			UserSettings.SaveSettings();
			PlayerPrefs.SetInt("bPlaneLocked_"+selectedPaperFly.iPlaneId,0);
			PlayerPrefs.SetInt("iPlaneLocked_"+selectedPaperFly.iPlaneId,GetModelCheck(selectedPaperFly.iPlaneId,false));
			SelectPaperModel(iModel);
			txUserCoins.text=UserSettings.instance.iTotalCoins.ToString();
			txUserStars.text=UserSettings.instance.iTotalStars.ToString();
		}else{
			// A second press on an unlocked plane saves the index and starts the game.
			UserSettings.instance.iModel=iModel;
			UserSettings.SaveSettings();
			player.StartGame();
		}
	}

	public void BtnMenuClick(){
		Application.LoadLevel("Menu");
	}

	public void BtnInvertUpClick(){
		bInvertUp=!bInvertUp;
		PlayerPrefs.SetInt("bInvertUp",bInvertUp ? 1 : 0);
		imgInvertUpCheck.gameObject.SetActive(bInvertUp);
	}

	void SliderSensivityValueChanged(float fNewValue){
		PaperFly selectedPaperFly=player.listPaperFly[iModel];
		PlayerPrefs.SetFloat("fSensivity_"+selectedPaperFly.iPlaneId.ToString(),fNewValue);
	}

	/// <summary>
	/// Slider event entry point; it forwards the value to the private overload, which saves it
	/// under the current plane's id.
	/// </summary>
	public void SliderSensivityValueChanged(Slider slider){
		SliderSensivityValueChanged(slider.value);
	}
}
