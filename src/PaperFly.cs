/*
 * Flies a plane through a per-level state machine. Start enters PlaneSelection, StartGame resets
 * counters and timers and enters Stealth, and a key or touch then moves to Game. In Game,
 * FixedUpdate runs down the clock, applies rotation from player.inputCtrl and sets the rigidbody
 * velocity from the wind multiplier. Trigger contacts and shot hits both go through CheckTrigger,
 * which collects pickups, toggles candles and finishes the level, while a non-Ammo collision
 * during Game crashes the plane. GameStateChange toggles HUD objects and ads for each state, and
 * Update mostly eases the HUD pickup highlights back to rest.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class PaperFly : MonoBehaviour
{
    //Game states
    public enum GameStates { None, PlaneSelection, Stealth, Game, Crushed, OutOfTime, Finished };

    public int iPriceCoin = 0;

    //Moving
    public float fVelocity = 7.5f;
    /// <summary>
    /// Seconds left in the level: loaded in StartGame, reduced each physics step in Game, raised by
    /// 10 for each Timer pickup and handed to the finish screen.
    /// </summary>
    private float fTimeRem;
    public int iPlaneId = 0;

    //Wind
    public float fWindMultMax = 2.0f;
    /// <summary>
    /// With the defaults, fWindMult climbs from 1 to its cap of 2 in 0.2 seconds of shooting.
    /// </summary>
    public float fWindAccMult = 5.0f; //accumulated wind acceleration per sec
    [HideInInspector]
    public float fWindInSec = 5f;
    public float fWindInSecMax = 10;

    //Rotations
    public float fRotMax = 60f;
    public float fRotMult = 90f;
    public int iPlaneIdAlternative = -1; //as setting for touchscreen

    //Gui fonts
    private float fFontCoin;
    /// <summary>
    /// Current highlight values for the HUD numbers. A pickup sets one to a multiple of the
    /// player's base value, Update eases it back, and the base/current ratio drives the text tint.
    /// </summary>
    private float fFontTime;
    private float fFontWind;
    private float fFontMult = 5.0f;

    /// <summary>
    /// Assigned only at the end of GameStateChange.
    /// </summary>
    public GameStates gameState;

    //Calibrate    
    private float fWindMult = 1.0f;
    private float fWindMultMin = 1.0f;
    /// <summary>
    /// Shared countdown: 3.5 s in Stealth for the "Go" text, then 1.0 s in Game before the header
    /// and level number are hidden.
    /// </summary>
    private float fCalibrateTime = 0;

    //Objects
    public GameObject windLineL;
    public GameObject windLineR;

    //Pauses
    private Vector3 vPausedVelocity;
    private bool bPaused = false;
    private float fUnpuseTimeRem = 0;

    private int iCoinTotalCount = 0;
    private int iCoinCollectedCount = 0;

    //For avoid garbage
    private Vector3 v = new Vector3();
    private Vector2 v2 = new Vector2();
    private Color c = new Color(1,1,1);

    float fVa;
    float fHa;

    public Player player;
    private bool bTouchScreen = false;

    private void Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            bTouchScreen = true;
        }

        // The PlaneSelection case pauses the game, and the UnpauseGame call that follows undoes it
        // so that FixedUpdate runs the selection spin.
        GameStateChange(GameStates.PlaneSelection);

        UnpauseGame();
    }

    public void StartGame()
    {
        // Starting from the base values keeps the ratio at 1, so no highlight tint shows at level
        // start.
        fFontCoin = player.fFontCoin;
        fFontTime = player.fFontTime;
        fFontWind = player.fFontWind;

        UnpauseGame();

        fWindInSec = fWindInSecMax * 0.5f;
        // Counted once here, before any coin is collected and destroyed, so the "n/total" display
        // has a fixed total.
        iCoinTotalCount = GameObject.FindGameObjectsWithTag("Coin").Length;
        iCoinCollectedCount = 0;

        fTimeRem = UserSettings.GetLevelTime();
        windLineL.SetActive(false);
        windLineR.SetActive(false);
        player.crushedScreen.gameObject.SetActive(false);
        player.finishScreen.gameObject.SetActive(false);

        bPaused = false;
        UnpauseGame();

        GameStateChange(GameStates.Stealth);

        // Seeds the input controller with the plane's current orientation so the first GetRotation
        // in Game continues from the present pose.
        player.inputCtrl.fRotMax = fRotMax;
        player.inputCtrl.fRotMult = fRotMult;
        player.inputCtrl.fRotX = this.transform.localEulerAngles.x;
        player.inputCtrl.fRotY = this.transform.localEulerAngles.y;
        player.inputCtrl.fRotZ = this.transform.localEulerAngles.z;
    }

    /// <summary>
    /// Truncates toward zero to two decimals: 1.237 becomes 123, then 1.23, and -0.019 becomes -1,
    /// then -0.01.
    /// </summary>
    float GetSignValue(float f)
    {
        int i = (int)(f * 100);
        return i / 100f;
    }

    /// <summary>
    /// Converts the accelerometer vector into degrees. Pitch comes from atan2(z, y) and roll from
    /// atan2(x, length of (z, y)). A negative pitch t maps to -(t+180) and a positive one to 180-t,
    /// so 90 stays 90, -90 stays -90 and 30 becomes 150. Roll is negated and returned in both y and
    /// z.
    /// </summary>
    Vector3 AccToAngle()
    {
        float accX = Input.acceleration.x;
        float accY = Input.acceleration.y;
        float accZ = Input.acceleration.z;

        float tx = Mathf.Atan2(accZ, accY);
        float xx = Mathf.Sqrt((Mathf.Pow(accZ, 2)) + (Mathf.Pow(accY, 2)));
        float hx = Mathf.Atan2(accX, xx);
        float tx2 = (tx * 180.0f) / Mathf.PI;
        float hx2 = (hx * 180.0f) / Mathf.PI;

        if (tx2 < 0)
        {
            tx2 = (tx2 + 180) * -1;
        }
        else
        {
            tx2 = 180 - tx2;
        }

        hx2 = -hx2;
        return new Vector3(tx2, hx2, hx2);
    }
    
    void Update()
    {
        if (bPaused)
        {
            return;
        }

        // Each highlight eases toward its base at rate 3*deltaTime and snaps once within 0.1. Red
        // and blue are base/current, so right after a 5x pickup they are 0.2, giving a green tint
        // that fades to white. With no wind left, the wind text tints red instead.
        if (player.fFontWind != fFontWind) {
            fFontWind = Mathf.Lerp(fFontWind, player.fFontWind, 3.0f * Time.deltaTime);
            if (Mathf.Abs(fFontWind - player.fFontWind) < 0.1f) {
                fFontWind = player.fFontWind;
            }

            if (fWindInSec > 0) {
                c.r = player.fFontWind / fFontWind;
                c.g = 1;
                c.b = player.fFontWind / fFontWind;
                player.guiWindTime.color = c;
            }
            else {
                c.r = 1;
                c.g = player.fFontWind / fFontWind;
                c.b = player.fFontWind / fFontWind;
                player.guiWindTime.color = c;
            }
        }

        if (player.fFontTime != fFontTime) {
            fFontTime = Mathf.Lerp(fFontTime, player.fFontTime, 3.0f * Time.deltaTime);
            if (Mathf.Abs(fFontTime - player.fFontTime) < 0.1f) {
                fFontTime = player.fFontTime;
            }

            c.r = player.fFontTime / fFontTime;
            c.g = 1;
            c.b = player.fFontTime / fFontTime;
            player.guiRemSec.color = c;
        }

        if (player.fFontCoin != fFontCoin) {
            fFontCoin = Mathf.Lerp(fFontCoin, player.fFontCoin, 3.0f * Time.deltaTime);
            if (Mathf.Abs(fFontCoin - player.fFontCoin) < 0.1f) {
                fFontCoin = player.fFontCoin;
            }

            c.r = player.fFontCoin / fFontCoin;
            c.g = 1;
            c.b = player.fFontCoin / fFontCoin;
            player.guiCoinCount.color = c;
        }

        // Holds the plane still every frame after the finish.
        if (gameState == GameStates.Finished) {
            rigidbody.velocity = Vector3.zero;
            rigidbody.freezeRotation = true;
        }

        if (gameState != GameStates.Game) {
            return;
        }

        WriteGameGuiTexts();

        if (bPaused)
        {
            fUnpuseTimeRem -= 0.1f;
            if (fUnpuseTimeRem <= 0)
            {
                if (bTouchScreen && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began && IsTouchInGuiText(Input.touches[0], player.guiMenu))
                {
                    UnpauseGame();
                }
                if (!bTouchScreen && Input.GetKeyDown(KeyCode.P))
                {
                    UnpauseGame();
                }
            }
        } 

        // Sensitivity is stored per plane id, defaulting to 2.5, and is reread each frame along
        // with the up-inversion flag.
        player.inputCtrl.fAccSens = PlayerPrefs.GetFloat("fSensivity_" + iPlaneId.ToString(), 2.5f);
        player.inputCtrl.bUpInverted = PlayerPrefs.GetInt("bInvertUp", 0) == 1;
    }

    void FixedUpdate()
    {
        if (bPaused)
        {
            return;
        }

        // Crushed, OutOfTime and Finished have no per-step logic.
        switch(gameState)
        {
            case GameStates.PlaneSelection:
                GameStatePaperSelection();
                break;
            case GameStates.Stealth:
                GameStateStealth();
                break;
            case GameStates.Game:
                GameStateGame();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shared by trigger contacts and shot hits. Renaming a handled object to "Destroyed" makes
    /// later contacts skip it before Destroy takes effect at the end of the frame.
    /// </summary>
    private void CheckTrigger(GameObject other) {
        if (gameState != GameStates.Game) {
            return;
        }
        if (other.name == "Destroyed") {
            return;
        }

        // Candles are not renamed, so each contact flips emission again on every direct child that
        // has a ParticleSystem.
        if (other.tag == "Candle")
        {
            foreach (Transform transf in other.transform)
            {
                var ps = transf.gameObject.GetComponent<ParticleSystem>();
                if (ps == null)
                {
                    continue;
                }
                ps.enableEmission = !ps.enableEmission;
            }

            // On the very first level only, once every listed candle is off, the loot prefab is
            // loaded from Resources and spawned.
            if (UserSettings.instance.iHouse == 0 &&
                UserSettings.instance.iFloor == 0 &&
                UserSettings.instance.iRoom == 0 &&
                UserSettings.instance.iLevel == 0 &&
                player.listLevel1Candles != null)
            {
                bool bAllOff = true;
                foreach (ParticleSystem ps in player.listLevel1Candles)
                {
                    if (ps.enableEmission)
                    {
                        bAllOff = false;
                    }
                }

                if (bAllOff)
                {
                    Instantiate(Resources.Load("H0/Level1Loots"));
                }
            }
        }
        else {
            // Every non-candle object is marked here, including untagged ones that no branch below
            // handles.
            other.name = "Destroyed";
            if (other.tag == "Coin") {
                // Highlight jumps to fFontMult times the base, 5x by default.
                fFontCoin = fFontMult * player.fFontCoin;
                ++iCoinCollectedCount;

                other.SetActive(false);
                SoundMngr.PlayCoinSound();
                Destroy(other.gameObject);
            }
            else if (other.tag == "Timer")
            {
                // 5 × 0.85 gives a 4.25x highlight, slightly weaker than the coin's.
                fFontTime = player.fFontTime * fFontMult * 0.85f;
                fTimeRem = fTimeRem + 10;

                other.SetActive(false);
                SoundMngr.PlayCoinSound();
                Destroy(other.gameObject);

                // Besides the first-time case, the condition forces the popup on every visit to
                // level index 2 of the first room. Setting fCalibrateTime to 0 stops the header
                // timer in GameStateGame.
                if (!player.bInfoTimeShown ||
                    (UserSettings.instance.iHouse == 0 && UserSettings.instance.iFloor == 0 && UserSettings.instance.iRoom == 0 && UserSettings.instance.iLevel == 2)) //show only once
                {
                    player.bInfoTimeShown = true;
                    PlayerPrefs.SetInt("bInfoTimeShown", 1);
                    PauseGameScr();
                    player.goUserInfoTime.SetActive(true);
                    fCalibrateTime = 0;
                }
            }
            else if (other.tag == "Wind")
            {
                fFontWind = player.fFontWind * fFontMult;
                fWindInSec = fWindInSecMax;
                if (fWindInSec > fWindInSecMax)
                {
                    fWindInSec = fWindInSecMax;
                }

                other.SetActive(false);
                SoundMngr.PlayCoinSound();
                Destroy(other.gameObject);

                if (!player.bInfoWindShown ||
                    (UserSettings.instance.iHouse == 0 && UserSettings.instance.iFloor == 0 && UserSettings.instance.iRoom == 0 && UserSettings.instance.iLevel == 1)) //show only once
                {
                    player.bInfoWindShown = true;
                    PlayerPrefs.SetInt("bInfoWindShown", 1);
                    PauseGameScr();
                    player.goUserInfoWind.SetActive(true);
                    fCalibrateTime = 0;
                }
            }
            else if (other.tag == "FinishPoint") {
                // Velocity is zeroed here, and Update keeps it zeroed in Finished. GameStateChange
                // then starts the finish animation with the coin counts and remaining time.
                rigidbody.velocity = Vector3.zero;
                rigidbody.freezeRotation = true;

                GameStateChange(GameStates.Finished);

                other.SetActive(false);
                Destroy(other.gameObject);
            }
        }
    }

    void OnTriggerEnter(Collider other) {
        CheckTrigger(other.gameObject);
    }

    void OnCollisionEnter(Collision collision)
    {
        // Ammo contacts are ignored in every state. Any other contact during Game crashes the
        // plane, which switches gravity on.
        if (collision.collider.gameObject.tag == "Ammo")
        {
            return;
        }

        if (gameState != GameStates.Game)
        {
            return;
        }

        GameStateChange(GameStates.Crushed);
    }

    public void OnShootHit(GameObject hit)
    {
        // Shots can collect pickups and toggle candles but cannot finish the level.
        if (hit.tag == "FinishPoint")
        {
            return;
        }

        CheckTrigger(hit);
    }

    public void PauseGame()
    {
        bPaused = true;
        Time.timeScale = 0f;
        // Stopping timeScale freezes physics and deltaTime, while the bPaused checks stop Update
        // and FixedUpdate.
        fUnpuseTimeRem = 0.3f;
    }

    public void UnpauseGame()
    {
        bPaused = false;
        Time.timeScale = 1f;
        fUnpuseTimeRem = 0f;
    }

    float GetAccX()
    {
        return Input.acceleration.x;
    }

    float GetAccY()
    {
        // When z > 0, y is mirrored around -1 before adding 1, giving -1 - y, so the result is
        // symmetric around upright. For example, y = -0.5 gives -0.5 when z > 0 and 0.5 otherwise.
        return (Input.acceleration.z > 0 ? (-2f - Input.acceleration.y) : (Input.acceleration.y)) + 1f;
    }

    void GameStateChange(GameStates newState)
    {
        // Ads appear only on the three end states and are hidden on every other change.
        if (newState == GameStates.Crushed || newState == GameStates.Finished || newState == GameStates.OutOfTime)
        {
            player.ShowAds();
        }
        else
        {
            player.HideAds();
        }

        // The UI event system takes input only outside play. The HUD shows only in Game and
        // Stealth, and the calibrate button shows there only on touch devices.
        player.eventSystem.SetActive(newState != GameStates.Game && newState != GameStates.Stealth);
        windLineL.SetActive(false);
        windLineR.SetActive(false);
        player.guiRemSec.gameObject.SetActive(newState == GameStates.Game || newState == GameStates.Stealth);
        player.guiCoinCount.gameObject.SetActive(newState == GameStates.Game || newState == GameStates.Stealth);
        player.guiWindTime.gameObject.SetActive(newState == GameStates.Game || newState == GameStates.Stealth);
        player.guiCalibrate.gameObject.SetActive((newState == GameStates.Game || newState == GameStates.Stealth) && bTouchScreen);
        player.guiMenu.gameObject.SetActive(newState == GameStates.Game || newState == GameStates.Stealth);
        player.guiWind.gameObject.SetActive(newState == GameStates.Game || newState == GameStates.Stealth);
        player.finishScreen.gameObject.SetActive(newState == GameStates.Finished);

        switch(newState)
        {
            case GameStates.PlaneSelection:
                Cam cam = Camera.main.GetComponent<Cam>();
                cam.InitPaperFly();
                cam.SetPosition();
                // Resets the selection spin angle used by GameStatePaperSelection.
                player.inputCtrl.fRotY = 0;

                PauseGame();
                break;
            case GameStates.Stealth:
                player.guiHeader.gameObject.SetActive(true);
                player.guiLevelNo.gameObject.SetActive(true);
                LevelObj lvlObj = player.lvlMngr.GetLevelObj(UserSettings.instance.iHouse, UserSettings.instance.iFloor, UserSettings.instance.iRoom, UserSettings.instance.iLevel);
                player.guiLevelNo.text = "Level " + lvlObj.iLevelNo.ToString();
                if (bTouchScreen)
                {
                    player.guiHeader.text = "Tap Screen To Start";
                }
                else
                {
                    player.guiHeader.text = "Press Any Key To Start " + UserSettings.instance.iLevel.ToString();
                }
                // Countdown length read by GameStateStealth.
                fCalibrateTime = 3.5f;
                break;
            case GameStates.Game:
                // Reads gameState before it is overwritten at the end, so auto-calibration happens
                // only on the Stealth-to-Game change on touch devices.
                if (bTouchScreen && gameState == GameStates.Stealth)
                {
                    player.inputCtrl.Calibrate();
                }
                fCalibrateTime = 1.0f; //For counter on gui
                break;
            case GameStates.Crushed:
            case GameStates.OutOfTime:
                if (newState == GameStates.Crushed)
                {
                    player.crushedScreen.txInfo.text = "oppss:(";
                }
                else
                {
                    player.crushedScreen.txInfo.text = "Out of time :(";
                }
                player.crushedScreen.gameObject.SetActive(true);
                rigidbody.useGravity = true;
                break;
            case GameStates.Finished:
                player.finishScreen.gameObject.SetActive(true);
                player.finishScreen.StartScrAnimation(iCoinCollectedCount, iCoinTotalCount, fTimeRem);
                break;
            default:
                break;
        }

        // Assigned last so the cases above can compare the new state with the previous one.
        gameState = newState;
    }

    /// <summary>
    /// Ignores the text's size. It picks the screen corner nearest the text's rect position and
    /// accepts touches within 0.4 of the screen height of that corner. On a 1920x1080 screen with
    /// the text at lower left, the corner is (0,0) and the radius is 432, so a touch at (300,200),
    /// about 361 away, counts as a hit.
    /// </summary>
    private bool IsTouchInGuiText(Touch t, GUIText g)
    {
        Rect headerR = g.GetScreenRect();
        v2.x = headerR.position.x < Screen.width * 0.5f ? 0 : Screen.width;
        v2.y = headerR.position.y < Screen.height * 0.5f ? 0 : Screen.height;
        Vector2 vO = v2;

        float fLenght = Screen.height * 0.4f;
        v2.x = t.position.x;
        v2.y = t.position.y;

        return Vector2.Distance(vO, v2) < fLenght;
    }

    void GameStateGame()
    {
        // When time runs out, the state changes, but the rest of this step still runs.
        fTimeRem -= Time.deltaTime;
        if (fTimeRem < 0)
        {
            GameStateChange(GameStates.OutOfTime);
        }

        if (fCalibrateTime > 0) {
            fCalibrateTime -= Time.deltaTime;
            if (fCalibrateTime < 0) {
                player.guiHeader.gameObject.SetActive(false);
                player.guiLevelNo.gameObject.SetActive(false);
                if (UserSettings.instance.iHouse == 0 &&
                    UserSettings.instance.iFloor == 0 &&
                    UserSettings.instance.iRoom == 0 &&
                    UserSettings.instance.iLevel == 0) //show only once
                {
                    PauseGameScr();
                    player.goUserInfoCoins.SetActive(true);
                    fCalibrateTime = 0;
                    return;
                }
            }
        }

        // The input controller produces the new angles from the current roll.
        transform.localEulerAngles = player.inputCtrl.GetRotation(transform.localEulerAngles.z);

        bool bShoot = false;
        bool bCalibrate = false;
        bool bPause = false;

        if (bTouchScreen && Input.touchCount > 0)
        {
            // A touch on the wind button counts in any phase, so holding it keeps shooting.
            // Calibrate and pause react only to a touch's first frame.
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch t = Input.touches[i];
                if (IsTouchInGuiText(t, player.guiWind))
                {
                    bShoot = true;
                }
                else if (t.phase == TouchPhase.Began)
                {
                    if (IsTouchInGuiText(t, player.guiCalibrate))
                    {
                        bCalibrate = true;
                    }
                    else if (IsTouchInGuiText(t, player.guiMenu))
                    {
                        bPause = true;
                    }
                }
            }
        }
        else
        {
            // On non-touch platforms, W or the right mouse button holds wind, and P pauses.
            bShoot = Input.GetKey(KeyCode.W) || Input.GetMouseButton(1);
            bPause = Input.GetKeyDown(KeyCode.P);
        }

        // Returns before the velocity line so the zero velocity set by PauseGameScr is not
        // overwritten.
        if (bPause)
        {
            PauseGameScr();
            player.guiPauseScr.SetActive(true);
            return;
        }

        if (bCalibrate)
        {
            player.inputCtrl.Calibrate();
        }

        if (bShoot && fWindInSec > 0)
        {
            // At a 0.02 s step, each step drains 0.02 s of wind and adds 0.1 to fWindMult.
            fWindInSec -= Time.deltaTime;
            if (fWindInSec < 0.1f)
            {
                fWindInSec = 0;
            }
            fWindMult += (Time.deltaTime * fWindAccMult); //Acceleration on wind
            if (!windLineL.activeSelf)
            {
                windLineL.SetActive(true);
                windLineR.SetActive(true);
            }
        }
        else
        {
            fWindMult -= (Time.deltaTime * fWindAccMult); //Deacceleration
            if (windLineL.activeSelf)
            {
                windLineL.SetActive(false);
                windLineR.SetActive(false);
            }
        }

        //If no wind but fontWind smaller, illusion of paperUsage
        if (bShoot && fWindInSec <= 0 && fFontWind < player.fFontWind * fFontMult * 0.5f)
        {
            fFontWind *= fFontMult;
        }

        // Example: fVelocity 7.5 × fWindMult 2 gives 15 units per second along the nose.
        fWindMult = Mathf.Clamp(fWindMult, fWindMultMin, fWindMultMax);

        rigidbody.velocity = transform.forward * fVelocity * fWindMult;
    }

    /// <summary>
    /// Unlike PauseGame, keeps timeScale at 1. It saves and zeroes velocity and hides the game HUD
    /// for a popup or the pause screen, and ContinueGame reverses these steps.
    /// </summary>
    void PauseGameScr()
    {
        bPaused = true;
        player.eventSystem.SetActive(true);
        vPausedVelocity = rigidbody.velocity;
        rigidbody.velocity = Vector3.zero;
        player.guiGame.SetActive(false);
    }

    void GameStatePaperSelection()
    {
        // Spins the plane at 60 degrees per second around Y while keeping its pitch and roll.
        player.inputCtrl.fRotY += Time.deltaTime * 60f;
        v.x = transform.localEulerAngles.x;
        v.y = player.inputCtrl.fRotY;
        v.z = transform.localEulerAngles.z;

        transform.localEulerAngles = v;
    }

    void GameStateStealth()
    {
        fCalibrateTime -= Time.deltaTime;

        // Rounds to the nearest second: 0.6 gives floor(0.1)+1 = 1, while 0.4 gives floor(-0.1)+1
        // = 0, so "Go" appears in the last half second.
        int iTime = (int)Mathf.Floor(fCalibrateTime - 0.5f) + 1;
        if (iTime <= 0)
        {
            player.guiHeader.text = "Go";
        }

        WriteGameGuiTexts();

        // Any key or touch starts play at once, even before the countdown ends.
        if (Input.anyKey || Input.touchCount > 0)
        {
            GameStateChange(GameStates.Game);
        } 
    }

    void WriteGameGuiTexts()
    {
        // Example: 12.7 s left shows "12", coins show "3/10" and wind shows "4.5/10".
        player.guiRemSec.text = ((int)fTimeRem).ToString();
        player.guiCoinCount.text = iCoinCollectedCount.ToString() + "/" + iCoinTotalCount;
        player.guiWindTime.text = fWindInSec.ToString("F1") + "/" + fWindInSecMax.ToString("F0");
    }

    public void ContinueGame()
    {
        bPaused = false;
        player.eventSystem.SetActive(false);
        rigidbody.velocity = vPausedVelocity;
        player.guiPauseScr.SetActive(false);
        player.guiGame.SetActive(true);
    }
}
