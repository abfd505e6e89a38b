/*
 * Reads multi-touch input each frame on Android and iOS to set the gas, brake, boost and steering
 * values, runs a boost meter that drains while boosting and refills on a timer, and draws the HUD
 * (boost bar, pause and back buttons, rotating wheel) with immediate-mode GUI. Awake has to run
 * first: it finds the scene objects by name, loads textures, scales the GUITextures to the screen
 * width, places the brake and wheel touch square for the saved steering mode, and caches the
 * wheel's pixel size and position. Update writes TurningRatio and TextureWheelRotAngle, and OnGUI
 * reads the angle to rotate the wheel image. Pausing sets Time.timeScale to 0, and resuming
 * restores the value captured in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchInputScript : MonoBehaviour
{
    public LapTimeManagerScript LapTimeManager;
    /// <summary>
    /// Screen width and height in pixels, read again at the start of every OnGUI call so the layout
    /// follows the current resolution.
    /// </summary>
    private float sw;
    private float sh;
    public GUITexture GUITextureButtonBoost;
    public GUITexture GUITextureButtonBrake;
    public GUITexture GUITextureButtonGas;
    public Texture2D TextureTextGamePaused;
    public Texture2D TextureButtonPause;
    public Texture2D TextureButtonBack;
    public Texture2D TextureBoostBarEmpty;
    public Texture2D TextureBoostBarFull;
    /// <summary>
    /// Set only by the pause button, and only while the results scene has not been requested; it
    /// controls the paused overlay and which back-button branch runs.
    /// </summary>
    private bool GamePaused;
    public GUIStyle StyleButtonPause;
    private float ButtonPauseWidth;
    private float ButtonPauseHeight;
    public GUIStyle StyleButtonBack;
    private float ButtonBackWidth;
    private float ButtonBackHeight;
    public Texture2D TextureWheel;
    public GUITexture GUITextureWheel;
    public GUITexture GUITextureWheelApuSquare;
    /// <summary>
    /// Wheel size in pixels, taken in Awake after ScaleGUITextures has resized the inset.
    /// </summary>
    public float GUITextureWheelWidth;
    public float GUITextureWheelHeight;
    public float GUITextureWheelWidthHalf;
    public float GUITextureWheelHeightHalf;
    /// <summary>
    /// Wheel position in pixels measured from the bottom-left, because it is the GUITexture
    /// viewport position multiplied by the screen size; OnGUI converts it to top-origin GUI
    /// coordinates with sh minus the value.
    /// </summary>
    public float GUITextureWheelPosXBasedOnScreenResolution;
    public float GUITextureWheelPosYBasedOnScreenResolution;
    /// <summary>
    /// Held between -1 and 1 while the wheel square is touched, and eased toward 0 otherwise.
    /// </summary>
    public float TurningRatio;
    /// <summary>
    /// Degrees of wheel image rotation, always TurningRatio times 90, so it stays within ±90.
    /// </summary>
    private float TextureWheelRotAngle;
    private Vector2 pivotPoint;
    private float ButtonBoostWidth;
    private float ButtonBoostHeight;
    public Vector2 BoostBarPos;
    public Vector2 BoostBarSize;
    /// <summary>
    /// Cleared when the bar drains to zero or below, and set again by each timed refill.
    /// </summary>
    public bool BoostLeft;
    public float PreviousTimeExtraBoostGiven;
    public float TimeLimitToGiveExtraBoost;
    /// <summary>
    /// Subtracted once per Update and multiplied by Time.timeScale, so no boost is spent while
    /// paused.
    /// </summary>
    public float HowFastBoostBarDecreaseWhenBoosted;
    /// <summary>
    /// Fraction of the boost bar that is filled; refills clamp it at 1.
    /// </summary>
    public float BoostBarAmount;
    public float BoostBarAmountAtStart;
    /// <summary>
    /// Unlike the pedal and wheel flags, this is not reset each frame; once set it stays true until
    /// the bar runs out.
    /// </summary>
    public bool BoostButtonTouched;
    public bool BrakePedalTouched;
    public bool GasPedalTouched;
    public bool WheelTouched;
    /// <summary>
    /// Time scale captured in Awake and restored on unpause or on leaving via the back button.
    /// </summary>
    private float DefaultTimeScale;
    /// <summary>
    /// Read from PlayerPrefs "Steering", with Tilt as the default.
    /// </summary>
    public int SteeringMode;

    public virtual void OnGUI()
    {
        sw = Screen.width;
        sh = Screen.height;
        BoostBarPos = new Vector2(sw * 0.89f, sh * 0.18f);
        BoostBarSize = new Vector2(sw * 0.04f, sh * 0.3f);
        GUI.DrawTexture(new Rect(BoostBarPos.x, BoostBarPos.y, BoostBarSize.x, BoostBarSize.y), TextureBoostBarEmpty, ScaleMode.StretchToFill, true, 0f);
        // The full texture covers the lower part of the empty bar, so its bottom edge stays fixed.
        // Example with sh = 480: the bar top is 86.4 and its height is 144; at amount 0.25 the
        // fill starts at 86.4 + 108 = 194.4 and is 36 tall, ending at 230.4.
        GUI.DrawTexture(new Rect(BoostBarPos.x, (BoostBarPos.y + (BoostBarSize.y * (1 - BoostBarAmount))), BoostBarSize.x, BoostBarSize.y * BoostBarAmount), TextureBoostBarFull, ScaleMode.StretchToFill, true, 0f);

        if (GamePaused)
            GUI.DrawTexture(new Rect(sw * 0.25f, sh * 0.35f, sw * 0.50f, sh * 0.18f), TextureTextGamePaused, ScaleMode.ScaleToFit, true, 0f);

        ButtonPauseWidth = 0.08f;
        ButtonPauseHeight = 0.15f;
        if (GUI.Button(new Rect(sw * 0.91f, sh * 0.01f, sw * ButtonPauseWidth, sh * ButtonPauseHeight), TextureButtonPause, StyleButtonPause))
        {
            // A zero time scale means the game is paused, so pressing the button resumes it. Audio
            // is resumed only if music or SFX is enabled, and both settings default to on.
            if (Time.timeScale == 0)
            {
                Time.timeScale = DefaultTimeScale;
                GamePaused = false;
                if ((PlayerPrefs.GetInt("MusicOn", 1) != 0) || (PlayerPrefs.GetInt("SFX", 1) != 0))
                {
                    AudioListener.pause = false;
                }
            }
            else
            {
                // Pausing is refused once the static LapTimeManagerScript.LoadResultsSceneCalled
                // is set.
                if (!LapTimeManagerScript.LoadResultsSceneCalled)
                {
                    Time.timeScale = 0;
                    GamePaused = true;
                    if ((PlayerPrefs.GetInt("MusicOn", 1) != 0) || (PlayerPrefs.GetInt("SFX", 1) != 0))
                    {
                        AudioListener.pause = true;
                    }
                }
            }
        }
        ButtonBackWidth = 0.08f;
        ButtonBackHeight = 0.15f;
        // Placed directly left of the pause button at the same height.
        if (GUI.Button(new Rect(sw * 0.825f, sh * 0.01f, sw * ButtonBackWidth, sh * ButtonBackHeight), TextureButtonBack, StyleButtonBack))
        {
            if (GamePaused)
            {
                // The interstitial counter only advances while an ad is ready, and an ad is shown
                // when the counter is a multiple of the frequency. With a frequency of 3, counters
                // 0 and 3 show an ad and counters 1 and 2 do not.
                if (AdMobAndroid.isInterstitalReady())
                {
                    if ((MainScript.InterstitialCounter % MainScript.InterstitialPoppingFrequency) == 0)
                    {
                        AdMobAndroid.displayInterstital();
                    }
                    MainScript.InterstitialCounter++;
                }
                AdMobAndroid.hideBanner(false);
                // Time.timeScale and AudioListener.pause are global, so they are restored before
                // loading SelectRaceType; otherwise the next scene would start frozen and silent.
                Time.timeScale = DefaultTimeScale;
                AudioListener.pause = false;
                Application.LoadLevel("SelectRaceType");
            }
            else
            {
                if (GamePaused == false)
                {
                    if (AdMobAndroid.isInterstitalReady())
                    {
                        if ((MainScript.InterstitialCounter % MainScript.InterstitialPoppingFrequency) == 0)
                        {
                            AdMobAndroid.displayInterstital();
                        }
                        MainScript.InterstitialCounter++;
                    }
                    AdMobAndroid.hideBanner(false);
                    Application.LoadLevel("SelectRaceType");
                }
            }
        }
        // The wheel is drawn last because RotateAroundPivot changes GUI.matrix for everything
        // drawn after it in this OnGUI call.
        if (SteeringMode == SteeringModeType.Wheel)
        {
            // The pivot is the wheel's centre in GUI coordinates; the bottom-origin Y is flipped
            // to top-origin and then moved up by half the height.
            pivotPoint = new Vector2((GUITextureWheelPosXBasedOnScreenResolution + GUITextureWheelWidthHalf), ((Screen.height - GUITextureWheelPosYBasedOnScreenResolution) - GUITextureWheelHeightHalf));
            GUIUtility.RotateAroundPivot(TextureWheelRotAngle, pivotPoint);
            GUI.DrawTexture(new Rect(GUITextureWheelPosXBasedOnScreenResolution, ((sh - GUITextureWheelPosYBasedOnScreenResolution) - GUITextureWheelHeight), GUITextureWheelWidth, GUITextureWheelHeight), TextureWheel, ScaleMode.ScaleToFit, true, 0f);
        }
    }

    public virtual void Awake()
    {
        // GameObject.Find looks objects up by exact name, so renaming or removing LapTimeManager
        // in the scene breaks this lookup.
        LapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
        // Captured before any pause can happen, so this is the scene's normal speed.
        DefaultTimeScale = Time.timeScale;
        BoostLeft = true;
        // InitializeGUITextures must come before ScaleGUITextures and the positioning below,
        // because both use the references it fills in.
        LoadTextures();
        InitializeGUITextures();
        ScaleGUITextures();
        SteeringMode = PlayerPrefs.GetInt("Steering", SteeringModeType.Tilt);
        // transform.position returns a Vector3 copy, so each axis is changed on a copy and
        // assigned back. Positions are viewport fractions: here the brake sits near the
        // bottom-left at x 0.03.
        if (SteeringMode == SteeringModeType.Tilt)
        {
            float brakeValue;
            Vector3 brakePosition;
            brakeValue = 0.03f;
            brakePosition = GUITextureButtonBrake.transform.position;
            brakePosition.x = brakeValue;
            GUITextureButtonBrake.transform.position = brakePosition;
            brakeValue = 0.01f;
            brakePosition = GUITextureButtonBrake.transform.position;
            brakePosition.y = brakeValue;
            GUITextureButtonBrake.transform.position = brakePosition;
            brakeValue = 0;
            brakePosition = GUITextureButtonBrake.transform.position;
            brakePosition.z = brakeValue;
            GUITextureButtonBrake.transform.position = brakePosition;
        }
        else
        {
            if (SteeringMode == SteeringModeType.Wheel)
            {
                float brakeValue;
                Vector3 brakePosition;
                // In wheel mode the brake is moved to viewport x 0.72 at the same height.
                brakeValue = 0.72f;
                brakePosition = GUITextureButtonBrake.transform.position;
                brakePosition.x = brakeValue;
                GUITextureButtonBrake.transform.position = brakePosition;
                brakeValue = 0.01f;
                brakePosition = GUITextureButtonBrake.transform.position;
                brakePosition.y = brakeValue;
                GUITextureButtonBrake.transform.position = brakePosition;
                brakeValue = 0;
                brakePosition = GUITextureButtonBrake.transform.position;
                brakePosition.z = brakeValue;
                GUITextureButtonBrake.transform.position = brakePosition;
                float squareValue;
                Vector3 squarePosition;
                // Centres the touch square horizontally on the wheel by moving it left by half the
                // width difference, converted to viewport units. Example: a 300 px square, a 200
                // px wheel and an 800 px screen give 100 / 800 / 2 = 0.0625. This relies on both
                // insets having been scaled already.
                squareValue = GUITextureWheel.transform.position.x - ((GUITextureWheelApuSquare.pixelInset.width - GUITextureWheel.pixelInset.width) / Screen.width / 2);
                squarePosition = GUITextureWheelApuSquare.transform.position;
                squarePosition.x = squareValue;
                GUITextureWheelApuSquare.transform.position = squarePosition;
                squareValue = GUITextureWheel.transform.position.y;
                squarePosition = GUITextureWheelApuSquare.transform.position;
                squarePosition.y = squareValue;
                GUITextureWheelApuSquare.transform.position = squarePosition;
                squareValue = GUITextureWheel.transform.position.z;
                squarePosition = GUITextureWheelApuSquare.transform.position;
                squarePosition.z = squareValue;
                GUITextureWheelApuSquare.transform.position = squarePosition;
            }
        }
        // Cached after scaling and positioning, so the values describe the final on-screen wheel
        // that OnGUI draws and Update divides by.
        GUITextureWheelWidth = GUITextureWheel.pixelInset.width;
        GUITextureWheelHeight = GUITextureWheel.pixelInset.height;
        GUITextureWheelWidthHalf = GUITextureWheelWidth / 2;
        GUITextureWheelHeightHalf = GUITextureWheelHeight / 2;
        GUITextureWheelPosXBasedOnScreenResolution = GUITextureWheel.transform.position.x * Screen.width;
        GUITextureWheelPosYBasedOnScreenResolution = GUITextureWheel.transform.position.y * Screen.height;
    }

    public virtual void Update()
    {
        // Touches are read only on Android and iOS. On other platforms the flags keep their
        // values, but the boost drain and refill below still run.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Reset each frame so a lifted finger releases the control; BoostButtonTouched is
            // deliberately left out.
            WheelTouched = false;
            BrakePedalTouched = false;
            GasPedalTouched = false;
            if (SteeringMode == SteeringModeType.Tilt)
            {
                foreach (Touch touch in Input.touches)
                {
                    // Each flag is only tested while it is still false, so any one touch can set
                    // it and later touches in the loop cannot clear it.
                    if (BoostLeft && !BoostButtonTouched)
                    {
                        BoostButtonTouched = GUITextureButtonBoost.HitTest(touch.position);
                    }
                    if (!BrakePedalTouched)
                    {
                        BrakePedalTouched = GUITextureButtonBrake.HitTest(touch.position);
                    }
                    if (!GasPedalTouched)
                    {
                        GasPedalTouched = GUITextureButtonGas.HitTest(touch.position);
                    }
                }
            }
            else
            {
                if (SteeringMode == SteeringModeType.Wheel)
                {
                    foreach (Touch touch in Input.touches)
                    {
                        if (GUITextureWheelApuSquare.HitTest(touch.position))
                        {
                            WheelTouched = true;
                            float offsetX;
                            // Horizontal distance of the touch from a point half the square's
                            // width right of the square's transform position, in pixels.
                            offsetX = touch.position.x - (GUITextureWheelApuSquare.pixelInset.width / 2) - (GUITextureWheelApuSquare.transform.position.x * Screen.width);
                            // Normalised by the wheel's half width and then clamped. Example: a
                            // half width of 100 and an offset of 150 give 1.5, which is clamped to
                            // 1, i.e. 90 degrees.
                            TurningRatio = offsetX / GUITextureWheelWidthHalf;
                            if (TurningRatio < -1f)
                            {
                                TurningRatio = -1f;
                            }
                            else
                            {
                                if (TurningRatio > 1f)
                                {
                                    TurningRatio = 1f;
                                }
                            }
                        }
                        if (BoostLeft && !BoostButtonTouched)
                        {
                            BoostButtonTouched = GUITextureButtonBoost.HitTest(touch.position);
                        }
                        if (!BrakePedalTouched)
                        {
                            BrakePedalTouched = GUITextureButtonBrake.HitTest(touch.position);
                        }
                        if (!GasPedalTouched)
                        {
                            GasPedalTouched = GUITextureButtonGas.HitTest(touch.position);
                        }
                    }
                    if (WheelTouched)
                    {
                        TextureWheelRotAngle = TurningRatio * 90;
                    }
                    if (!WheelTouched && Input.touchCount != 0)
                    {
                        // Both the no-wheel-touch and no-touch cases ease back toward 0 by a
                        // fraction of 10 × deltaTime per frame, about one sixth of the remaining
                        // value at 60 fps. Mathf.Lerp clamps t, so a long frame snaps straight to
                        // 0.
                        TurningRatio = Mathf.Lerp(TurningRatio, (0f), (10 * Time.deltaTime));
                        TextureWheelRotAngle = TurningRatio * 90;
                    }
                    if (Input.touchCount == 0)
                    {
                        TurningRatio = Mathf.Lerp(TurningRatio, (0f), (10 * Time.deltaTime));
                        TextureWheelRotAngle = TurningRatio * 90;
                    }
                }
            }
        }
        if (BoostButtonTouched && BoostLeft)
        {
            // Example: amount 0.5 and rate 0.01 at timeScale 1 drain in 50 frames. The value can
            // end slightly below 0 before BoostLeft is cleared.
            BoostBarAmount -= HowFastBoostBarDecreaseWhenBoosted * Time.timeScale;
            if (!(BoostBarAmount > 0))
            {
                BoostLeft = false;
                BoostButtonTouched = false;
            }
        }
        // timeSinceLevelLoad follows the time scale, so no refill is given while paused. Each
        // refill adds one sixth, so six refills take an empty bar to full.
        if ((Time.timeSinceLevelLoad - PreviousTimeExtraBoostGiven) > TimeLimitToGiveExtraBoost)
        {
            BoostBarAmount += (0.16666667f);
            if (BoostBarAmount >= 1)
            {
                BoostBarAmount = 1;
            }
            BoostLeft = true;
            PreviousTimeExtraBoostGiven = Time.timeSinceLevelLoad;
        }
    }

    public virtual void ScaleGUITextures()
    {
        float sw_ref;
        float ratio;
        float wheelWidth;
        Rect wheelWidthInset;
        float wheelHeight;
        Rect wheelHeightInset;
        float boostWidth;
        Rect boostWidthInset;
        float boostHeight;
        Rect boostHeightInset;
        float brakeWidth;
        Rect brakeWidthInset;
        float brakeHeight;
        Rect brakeHeightInset;
        float gasWidth;
        Rect gasWidthInset;
        float gasHeight;
        Rect gasHeightInset;
        float squareWidth;
        Rect squareWidthInset;
        float squareHeight;
        Rect squareHeightInset;
        sw_ref = 800;
        // Widths and heights are scaled against an 800 px reference width, and the inset x and y
        // are left unchanged. Example: on a 1280 px screen the ratio is 1.6 and a 100 px button
        // becomes 160 px. Calling this a second time would scale again on top of the first.
        ratio = Screen.width / sw_ref;
        wheelWidth = GUITextureWheel.pixelInset.width * ratio;
        wheelWidthInset = GUITextureWheel.pixelInset;
        wheelWidthInset.width = wheelWidth;
        // pixelInset is a Rect copy, so it is assigned back after each change; the height step
        // then reads the updated inset.
        GUITextureWheel.pixelInset = wheelWidthInset;
        wheelHeight = GUITextureWheel.pixelInset.height * ratio;
        wheelHeightInset = GUITextureWheel.pixelInset;
        wheelHeightInset.height = wheelHeight;
        GUITextureWheel.pixelInset = wheelHeightInset;
        boostWidth = GUITextureButtonBoost.pixelInset.width * ratio;
        boostWidthInset = GUITextureButtonBoost.pixelInset;
        boostWidthInset.width = boostWidth;
        GUITextureButtonBoost.pixelInset = boostWidthInset;
        boostHeight = GUITextureButtonBoost.pixelInset.height * ratio;
        boostHeightInset = GUITextureButtonBoost.pixelInset;
        boostHeightInset.height = boostHeight;
        GUITextureButtonBoost.pixelInset = boostHeightInset;
        brakeWidth = GUITextureButtonBrake.pixelInset.width * ratio;
        brakeWidthInset = GUITextureButtonBrake.pixelInset;
        brakeWidthInset.width = brakeWidth;
        GUITextureButtonBrake.pixelInset = brakeWidthInset;
        brakeHeight = GUITextureButtonBrake.pixelInset.height * ratio;
        brakeHeightInset = GUITextureButtonBrake.pixelInset;
        brakeHeightInset.height = brakeHeight;
        GUITextureButtonBrake.pixelInset = brakeHeightInset;
        gasWidth = GUITextureButtonGas.pixelInset.width * ratio;
        gasWidthInset = GUITextureButtonGas.pixelInset;
        gasWidthInset.width = gasWidth;
        GUITextureButtonGas.pixelInset = gasWidthInset;
        gasHeight = GUITextureButtonGas.pixelInset.height * ratio;
        gasHeightInset = GUITextureButtonGas.pixelInset;
        gasHeightInset.height = gasHeight;
        GUITextureButtonGas.pixelInset = gasHeightInset;
        squareWidth = GUITextureWheelApuSquare.pixelInset.width * ratio;
        squareWidthInset = GUITextureWheelApuSquare.pixelInset;
        squareWidthInset.width = squareWidth;
        GUITextureWheelApuSquare.pixelInset = squareWidthInset;
        squareHeight = GUITextureWheelApuSquare.pixelInset.height * ratio;
        squareHeightInset = GUITextureWheelApuSquare.pixelInset;
        squareHeightInset.height = squareHeight;
        GUITextureWheelApuSquare.pixelInset = squareHeightInset;
    }

    public virtual void LoadTextures()
    {
        // Names refer to assets in a Resources folder, and the cast is to Texture2D.
        TextureTextGamePaused = (Texture2D)Resources.Load("GamePaused", typeof(Texture2D));
        TextureButtonPause = (Texture2D)Resources.Load("ButtonPause", typeof(Texture2D));
        TextureButtonBack = (Texture2D)Resources.Load("ButtonBack", typeof(Texture2D));
        TextureBoostBarEmpty = (Texture2D)Resources.Load("BoostBarEmpty", typeof(Texture2D));
        TextureBoostBarFull = (Texture2D)Resources.Load("BoostBarFull", typeof(Texture2D));
        TextureWheel = (Texture2D)Resources.Load("Wheel512x512", typeof(Texture2D));
    }

    public virtual void InitializeGUITextures()
    {
        // Each object must exist in the scene under exactly this name and carry a GUITexture
        // component.
        GUITextureButtonBoost = (GUITexture)GameObject.Find("ButtonBoost").GetComponent(typeof(GUITexture));
        GUITextureButtonBrake = (GUITexture)GameObject.Find("ButtonBrake").GetComponent(typeof(GUITexture));
        GUITextureButtonGas = (GUITexture)GameObject.Find("ButtonGas").GetComponent(typeof(GUITexture));
        GUITextureWheel = (GUITexture)GameObject.Find("ButtonWheel").GetComponent(typeof(GUITexture));
        GUITextureWheelApuSquare = (GUITexture)GameObject.Find("ButtonWheelApuSquare").GetComponent(typeof(GUITexture));
    }
}
