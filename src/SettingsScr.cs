/*
 * Drives the settings screen: Start reads stored quality, music, invert and control choices from
 * PlayerPrefs into check images, and each button writes its setting back and applies it at once.
 * When a Player is present in the scene, control changes also go to its live InputCtrl.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScr : MonoBehaviour
{
    public GameObject goImgQuaLowCheck;
    public GameObject goImgQuaNormalCheck;
    public GameObject goImgQuaHighCheck;
    public GameObject goImgSoundCheck;
    public GameObject goImgInvertUpCheck;
    public GameObject goControlType;
    public GameObject goImgGyroCheck;
    public GameObject goImgAccCheck;
    public GameObject goImgTouchCheck;
    public Text txGyro;
    public Button btnGyro;

    private bool bMusic;
    private bool bInvertUp;
    private InputCtrl.CtrlTypes ctrlType;
    private Player player;

    void Start()
    {
        // The Player is found only where one is tagged; otherwise player stays null and control
        // buttons only save the choice.
        if (GameObject.FindGameObjectWithTag("Player") != null)
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        // With no stored level this is -1, which leaves all three quality checks hidden.
        int iQuaLevel = PlayerPrefs.GetInt("iQualityLevel", -1);
        SetQualityLevelImages(iQuaLevel);

        bMusic = PlayerPrefs.GetInt("bMusic", 1) == 1;
        goImgSoundCheck.SetActive(bMusic);

        bInvertUp = PlayerPrefs.GetInt("bInvertUp", 0) == 1;
        goImgInvertUpCheck.SetActive(bInvertUp);
        
        // Without a gyroscope the stored control type is ignored and Acc is shown, without being
        // written back, and the gyro button is disabled.
        if (SystemInfo.supportsGyroscope)
        {
            btnGyro.interactable = true;
            txGyro.text = "Gyroscope";
            
            ctrlType = (InputCtrl.CtrlTypes)PlayerPrefs.GetInt("iCtrlType", (int)InputCtrl.CtrlTypes.Gyro);
        }
        else
        {
            ctrlType = InputCtrl.CtrlTypes.Acc;

            btnGyro.interactable = false;
            txGyro.text = "Gyroscope(Not Available)";
        }
        
        SetControlTypeImg();
    }

    /// <summary>
    /// Shows exactly one check for the three known control types.
    /// </summary>
    private void SetControlTypeImg()
    {
        goImgGyroCheck.SetActive(ctrlType == InputCtrl.CtrlTypes.Gyro);
        goImgAccCheck.SetActive(ctrlType == InputCtrl.CtrlTypes.Acc);
        goImgTouchCheck.SetActive(ctrlType == InputCtrl.CtrlTypes.TouchCtrl);
    }

    private void SetQualityLevelImages(int iQualityLevel)
    {
        goImgQuaLowCheck.SetActive(iQualityLevel == 0);
        goImgQuaNormalCheck.SetActive(iQualityLevel == 1);
        goImgQuaHighCheck.SetActive(iQualityLevel == 2);
    }

    /// <summary>
    /// Takes the level as the button's argument (0 low, 1 normal, 2 high) and stores, applies and
    /// shows it in one step.
    /// </summary>
    public void BtnSetQualityLevel(int iQualityLevel)
    {
        PlayerPrefs.SetInt("iQualityLevel", iQualityLevel);
        QualitySettings.SetQualityLevel(iQualityLevel);
        SetQualityLevelImages(iQualityLevel);
    }

    /// <summary>
    /// Toggles music, persists it and starts or stops the SoundMngr playlist to match.
    /// </summary>
    public void BtnSoundClick()
    {
        bMusic = !bMusic;
        PlayerPrefs.SetInt("bMusic", bMusic ? 1 : 0);
        goImgSoundCheck.SetActive(bMusic);

        if (bMusic)
        {
            SoundMngr.StartMusic();
        }
        else
        {
            SoundMngr.StopMusic();
        }
    }

    /// <summary>
    /// Only the stored flag and its check image change here; nothing in this class passes it to
    /// input.
    /// </summary>
    public void BtnInvertUpClick()
    {
        bInvertUp = !bInvertUp;
        PlayerPrefs.SetInt("bInvertUp", bInvertUp ? 1 : 0);
        goImgInvertUpCheck.SetActive(bInvertUp);
    }

    /// <summary>
    /// Each control button stores its type, switches the running InputCtrl if there is one, then
    /// refreshes the checks.
    /// </summary>
    public void BtnCtrlGyroClick()
    {
        ctrlType = InputCtrl.CtrlTypes.Gyro;
        PlayerPrefs.SetInt("iCtrlType", (int)InputCtrl.CtrlTypes.Gyro);

        if (player != null && player.inputCtrl != null)
        {
            player.inputCtrl.ChangeControl(InputCtrl.CtrlTypes.Gyro);
        }

        SetControlTypeImg();
    }

    public void BtnCtrlAccClick()
    {
        ctrlType = InputCtrl.CtrlTypes.Acc;
        PlayerPrefs.SetInt("iCtrlType", (int)InputCtrl.CtrlTypes.Acc);

        if (player != null && player.inputCtrl != null)
        {
            player.inputCtrl.ChangeControl(InputCtrl.CtrlTypes.Acc);
        }

        SetControlTypeImg();
    }

    public void BtnCtrlTouchClick()
    {
        ctrlType = InputCtrl.CtrlTypes.TouchCtrl;
        PlayerPrefs.SetInt("iCtrlType", (int)InputCtrl.CtrlTypes.TouchCtrl);

        if (player != null && player.inputCtrl != null)
        {
            player.inputCtrl.ChangeControl(InputCtrl.CtrlTypes.TouchCtrl);
        }

        SetControlTypeImg();
    }
}
