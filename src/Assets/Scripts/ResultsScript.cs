/*
 * Shows the end-of-race results screen and credits the player's winnings. Awake runs once when the
 * scene loads: it fades in or starts the menu music, reads the race mode from PlayerPrefs, and
 * takes the position, race time and lap times from LapTimeManagerScript's static results. It then
 * splits the times and money amounts into single digits and adds the winnings to the stored Money
 * total. For career races it also decides whether the level goal was met and writes the unlock and
 * level keys. OnGUI only reads those fields, drawing each value as digit textures placed by screen
 * fractions, and handles the retry and back buttons that load the next scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class ResultsScript : MonoBehaviour
{
	private float sw;  // Screen Width.
	private float sh;  // Screen Height.
    public Texture TextureBackgroundImage;
    public Texture TextureHeaderResultsImage;
    public GUIStyle StyleButtonBack;
    public GUIStyle StyleButtonAgain;
    public AudioSource ClickSoundAudioSource;
    /// <summary>
    /// Set when the retry button starts a scene load so OnGUI draws the loading texture over
    /// everything; it is cleared on any OnGUI pass where Application.isLoadingLevel is false.
    /// </summary>
    private bool LoadingScreenOn = false;
    public Texture TextureLoadingScreen;

    /// <summary>
    /// Digit glyphs looked up by value. Entries 0 to 9 are drawn for digits, and entry 10 is drawn
    /// as the separator between minutes, seconds and tenths, so the list needs at least eleven
    /// entries. Position is also used directly as an index here, so it must fall inside the list.
    /// </summary>
    public List<Texture2D> ListOfNumberTextures = new List<Texture2D>();
    
    public Texture TexturePosition;

    public Texture TextureRaceTime;

    public Texture TextureFastestLapTime;

    public Texture TextureMoneyEarned;

    public Texture TextureMoneyNow;

    /// <summary>
    /// Finishing place copied from LapTimeManagerScript in Normal and Elimination modes; Time Trial
    /// leaves it unset. It both picks a digit texture and lowers the payout by 100 per place.
    /// </summary>
    private int Position;

    private float RaceTimeFloat;
    /// <summary>
    /// Race time split into display digits by Awake. Minutes is capped at 9 so it stays a single
    /// glyph, while Seconds is whole seconds modulo 60, so a 612 s race shows 9 minutes and 12
    /// seconds.
    /// </summary>
    private int Minutes;
    private int Seconds;
    private int TensOfSeconds;
    private int OnesOfSeconds;
    private int OneTenthOfSeconds;

    /// <summary>
    /// Shortest entry of LapTimeManagerScript.ListOfLapTimes, split the same way as the race time.
    /// Elimination never sets it, so in that mode it keeps its previous value.
    /// </summary>
    private float FastestLapTimeFloat;
    private int FastestLapMinutes;
    private int FastestLapSeconds;
    private int FastestLapTensOfSeconds;
    private int FastestLapOnesOfSeconds;
    private int FastestLapOneTenthOfSeconds;

    /// <summary>
    /// Starting amount, set to 1500 in every mode, from which the place and time amounts are taken.
    /// </summary>
    private int MaxMoneyFromRace;

    public int MoneyEarned;
    public int MoneyNow;

    public int NumberOfDigitsInMoneyEarned;
    /// <summary>
    /// Digits of MoneyEarned, most significant first, one per entry; its length matches
    /// NumberOfDigitsInMoneyEarned and OnGUI walks both together. The MoneyNow pair below works the
    /// same way.
    /// </summary>
    public int[] ArrayOfDigitsInMoneyEarned;
    public int NumberOfDigitsInMoneyNow;
    public int[] ArrayOfDigitsInMoneyNow;

    /// <summary>
    /// Compared with the RaceModeType constants; a value matching none of them draws no result rows
    /// and computes no money.
    /// </summary>
    public int RaceMode;
    public int ChosenCareerLevelIndex;
    public string RaceType;
    /// <summary>
    /// 0 for SingleRace and 1 for Career, set in Awake; the back button uses it to choose the scene
    /// to return to. Any other RaceType string leaves it at its previous value.
    /// </summary>
    public int RaceTypeInt;
    /// <summary>
    /// Result of the career goal check in Awake; OnGUI picks the passed or the not-passed texture
    /// from it.
    /// </summary>
    public bool CareerLevelPassed = false;
    /// <summary>
    /// Label and result textures for the career row; only one of the passed and not-passed pair is
    /// drawn on each pass.
    /// </summary>
    public Texture TextureCareerLevel;
    public Texture TextureCareerLevelPassed;
    public Texture TextureCareerLevelNotPassed;
    
    public void OnGUI()
    {

        // Unity can call OnGUI several times per frame, once per GUI event, so this method only
        // draws from fields prepared in Awake and reacts to button clicks. Screen size is re-read
        // on each call so the fraction-based layout follows resolution changes.
        sw = Screen.width;
        sh = Screen.height;

        GUI.DrawTexture(new Rect(0, 0, sw, sh), TextureBackgroundImage);

        GUI.DrawTexture(new Rect(sw * 0.325f, sh * 0, sw * 0.36f, sh * 0.17f), TextureHeaderResultsImage);

        // Shared layout fractions. Each label row is 0.08 of the screen high and the rows start
        // 0.08 apart, so dropping a row in a mode means shifting every later row up by that step.
        var labelX = 0.28f;
        var labelWidth = 0.40f;
        var labelHeight = 0.08f;
        var yStart = 0.265f;
        var numberWidth = 0.04f;
        var numberHeight = 0.07f;
        var yStart2 = 0.345f;

        // Normal mode uses six rows: position at 0.18, race time 0.26, fastest lap 0.34, money
        // earned 0.42, money now 0.50 and the career result 0.58.
        if (RaceMode == RaceModeType.Normal)
        {
            GUI.DrawTexture(new Rect(sw * labelX, sh * 0.18f, sw * labelWidth, sh * labelHeight), TexturePosition);

            // Position indexes the digit textures directly, so a place of 3 draws entry 3.
            GUI.DrawTexture(new Rect(sw * 0.57f, sh * 0.185f, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[Position]);

            GUI.DrawTexture(new Rect(sw * labelX, sh * 0.26f, sw * labelWidth, sh * labelHeight), TextureRaceTime);

            // Time is drawn as six glyphs 0.019 of the width apart: minutes, separator, tens of
            // seconds, ones of seconds, separator, tenths. For a race of 83.47 s, Awake prepares
            // 1, 2, 3 and 4, drawn as 1, separator, 2, 3, separator, 4.
            GUI.DrawTexture(new Rect(sw * 0.57f, sh * yStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[Minutes]);
            GUI.DrawTexture(new Rect(sw * 0.589f, sh * yStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[10]);
            GUI.DrawTexture(new Rect(sw * 0.608f, sh * yStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[TensOfSeconds]);
            GUI.DrawTexture(new Rect(sw * 0.627f, sh * yStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[OnesOfSeconds]);
            GUI.DrawTexture(new Rect(sw * 0.646f, sh * yStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[10]);
            GUI.DrawTexture(new Rect(sw * 0.665f, sh * yStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[OneTenthOfSeconds]);

            GUI.DrawTexture(new Rect(sw * labelX, sh * 0.34f, sw * labelWidth, sh * labelHeight), TextureFastestLapTime);

            GUI.DrawTexture(new Rect(sw * 0.57f, sh * yStart2, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[FastestLapMinutes]);
            GUI.DrawTexture(new Rect(sw * 0.589f, sh * yStart2, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[10]);
            GUI.DrawTexture(new Rect(sw * 0.608f, sh * yStart2, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[FastestLapTensOfSeconds]);
            GUI.DrawTexture(new Rect(sw * 0.627f, sh * yStart2, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[FastestLapOnesOfSeconds]);
            GUI.DrawTexture(new Rect(sw * 0.646f, sh * yStart2, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[10]);
            GUI.DrawTexture(new Rect(sw * 0.665f, sh * yStart2, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[FastestLapOneTenthOfSeconds]);

            GUI.DrawTexture(new Rect(sw * labelX, sh * 0.42f, sw * labelWidth, sh * labelHeight), TextureMoneyEarned);
            int i;
            // One glyph per stored digit, each stepped 0.019 of the width right of 0.570, so 1190
            // fills four slots from 0.570 to 0.627.
            for(i=0;i<NumberOfDigitsInMoneyEarned;i++)
            {
                GUI.DrawTexture(new Rect(sw*(0.570f+i*0.019f), sh*0.430f, sw*numberWidth, sh*numberHeight), ListOfNumberTextures[ArrayOfDigitsInMoneyEarned[i]]);
            }

            GUI.DrawTexture(new Rect(sw * labelX, sh * 0.50f, sw * labelWidth, sh * labelHeight), TextureMoneyNow);
            int j;
            for(j=0;j<NumberOfDigitsInMoneyNow;j++)
            {
                GUI.DrawTexture(new Rect(sw*(0.570f+j*0.019f), sh*0.510f, sw*numberWidth, sh*numberHeight), ListOfNumberTextures[ArrayOfDigitsInMoneyNow[j]]);
            }

            // Career results add a status row: the career level label at labelX and, 0.286 of the
            // width to its right, either the passed or the not-passed texture.
            if(RaceType == "Career")
            {
                if(CareerLevelPassed)
                {
                    GUI.DrawTexture(new Rect(sw*labelX, sh*0.58f, sw*labelWidth, sh*labelHeight), TextureCareerLevel);
                    GUI.DrawTexture(new Rect(sw*(labelX+0.286f), sh*0.58f, sw*labelWidth, sh*labelHeight), TextureCareerLevelPassed);
                }
                else
                {
                    GUI.DrawTexture(new Rect(sw*labelX, sh*0.58f, sw*labelWidth, sh*labelHeight), TextureCareerLevel);
                    GUI.DrawTexture(new Rect(sw*(labelX+0.286f), sh*0.58f, sw*labelWidth, sh*labelHeight), TextureCareerLevelNotPassed);
                }
            }
        }

        // Time Trial has no position row, so race time, fastest lap, both money rows and the
        // career row each sit one 0.08 step higher than in Normal mode.
        if (RaceMode == RaceModeType.TimeTrial)
        {
            // Digit rows sit slightly below their label rows, matching the offsets used in Normal
            // mode.
            var tempYStart = 0.185f;
            var tempYStart2 = 0.265f;

            GUI.DrawTexture(new Rect(sw*labelX, sh*0.18f, sw*labelWidth, sh*labelHeight), TextureRaceTime);

            GUI.DrawTexture(new Rect(sw * 0.57f, sh * tempYStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[Minutes]);
            GUI.DrawTexture(new Rect(sw * 0.589f, sh * tempYStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[10]);
            GUI.DrawTexture(new Rect(sw * 0.608f, sh * tempYStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[TensOfSeconds]);
            GUI.DrawTexture(new Rect(sw * 0.627f, sh * tempYStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[OnesOfSeconds]);
            GUI.DrawTexture(new Rect(sw * 0.646f, sh * tempYStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[10]);
            GUI.DrawTexture(new Rect(sw * 0.665f, sh * tempYStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[OneTenthOfSeconds]);

            GUI.DrawTexture(new Rect(sw * labelX, sh * 0.26f, sw * labelWidth, sh * labelHeight), TextureFastestLapTime);
            
            GUI.DrawTexture(new Rect(sw * 0.57f, sh * tempYStart2, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[FastestLapMinutes]);
            GUI.DrawTexture(new Rect(sw * 0.589f, sh * tempYStart2, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[10]);
            GUI.DrawTexture(new Rect(sw * 0.608f, sh * tempYStart2, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[FastestLapTensOfSeconds]);
            GUI.DrawTexture(new Rect(sw * 0.627f, sh * tempYStart2, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[FastestLapOnesOfSeconds]);
            GUI.DrawTexture(new Rect(sw * 0.646f, sh * tempYStart2, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[10]);
            GUI.DrawTexture(new Rect(sw * 0.665f, sh * tempYStart2, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[FastestLapOneTenthOfSeconds]);
            
            GUI.DrawTexture(new Rect(sw*labelX, sh*0.34f, sw*labelWidth, sh*labelHeight), TextureMoneyEarned);
            int k;
            for(k=0;k<NumberOfDigitsInMoneyEarned;k++)
            {
                GUI.DrawTexture(new Rect(sw*(0.570f+k*0.019f), sh*0.350f, sw*numberWidth, sh*numberHeight), ListOfNumberTextures[ArrayOfDigitsInMoneyEarned[k]]);
            }

            GUI.DrawTexture(new Rect(sw*labelX, sh*0.42f, sw*labelWidth, sh*labelHeight), TextureMoneyNow);
            int l;
            for(l=0;l<NumberOfDigitsInMoneyNow;l++)
            {
                GUI.DrawTexture(new Rect(sw*(0.570f+l*0.019f), sh*0.430f, sw*numberWidth, sh*numberHeight), ListOfNumberTextures[ArrayOfDigitsInMoneyNow[l]]);
            }
            
            if(RaceType == "Career")
            {
                if(CareerLevelPassed)
                {
                    GUI.DrawTexture(new Rect(sw*labelX, sh*0.50f, sw*labelWidth, sh*labelHeight), TextureCareerLevel);
                    GUI.DrawTexture(new Rect(sw*(labelX+0.286f), sh*0.50f, sw*labelWidth, sh*labelHeight), TextureCareerLevelPassed);
                }
                else
                {
                    GUI.DrawTexture(new Rect(sw*labelX, sh*0.50f, sw*labelWidth, sh*labelHeight), TextureCareerLevel);
                    GUI.DrawTexture(new Rect(sw*(labelX+0.286f), sh*0.50f, sw*labelWidth, sh*labelHeight), TextureCareerLevelNotPassed);
                }
            }
        }

        // Elimination keeps the position row but has no fastest lap row, so its money and career
        // rows use the same heights as in Time Trial.
        if (RaceMode == RaceModeType.Elimination)
        {
            GUI.DrawTexture(new Rect(sw*labelX, sh*0.18f, sw*labelWidth, sh*labelHeight), TexturePosition);

            GUI.DrawTexture(new Rect(sw * 0.57f, sh * 0.185f, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[Position]);

            var tempYStart = 0.265f;
            
            GUI.DrawTexture(new Rect(sw*labelX, sh*0.26f, sw*labelWidth, sh*labelHeight), TextureRaceTime);

            GUI.DrawTexture(new Rect(sw * 0.57f, sh * tempYStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[Minutes]);
            GUI.DrawTexture(new Rect(sw * 0.589f, sh * tempYStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[10]);
            GUI.DrawTexture(new Rect(sw * 0.608f, sh * tempYStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[TensOfSeconds]);
            GUI.DrawTexture(new Rect(sw * 0.627f, sh * tempYStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[OnesOfSeconds]);
            GUI.DrawTexture(new Rect(sw * 0.646f, sh * tempYStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[10]);
            GUI.DrawTexture(new Rect(sw * 0.665f, sh * tempYStart, sw * numberWidth, sh * numberHeight), ListOfNumberTextures[OneTenthOfSeconds]);

            GUI.DrawTexture(new Rect(sw * labelX, sh * 0.34f, sw * labelWidth, sh * labelHeight), TextureMoneyEarned);
            int m;
            for(m=0;m<NumberOfDigitsInMoneyEarned;m++)
            {
                GUI.DrawTexture(new Rect(sw*(0.570f+m*0.019f), sh*0.350f, sw*numberWidth, sh*numberHeight), ListOfNumberTextures[ArrayOfDigitsInMoneyEarned[m]]);
            }

            GUI.DrawTexture(new Rect(sw * labelX, sh * 0.42f, sw * labelWidth, sh * labelHeight), TextureMoneyNow);
            int n;
            for(n=0;n<NumberOfDigitsInMoneyNow;n++)
            {
                GUI.DrawTexture(new Rect(sw*(0.570f+n*0.019f), sh*0.430f, sw*numberWidth, sh*numberHeight), ListOfNumberTextures[ArrayOfDigitsInMoneyNow[n]]);
            }
            if(RaceType == "Career")
            {
                if(CareerLevelPassed)
                {
                    GUI.DrawTexture(new Rect(sw*labelX, sh*0.50f, sw*labelWidth, sh*labelHeight), TextureCareerLevel);
                    GUI.DrawTexture(new Rect(sw*(labelX+0.286f), sh*0.50f, sw*labelWidth, sh*labelHeight), TextureCareerLevelPassed);
                }
                else
                {
                    GUI.DrawTexture(new Rect(sw*labelX, sh*0.50f, sw*labelWidth, sh*labelHeight), TextureCareerLevel);
                    GUI.DrawTexture(new Rect(sw*(labelX+0.286f), sh*0.50f, sw*labelWidth, sh*labelHeight), TextureCareerLevelNotPassed);
                }
            }
        }

        var buttonWidth = 0.25f;
        var buttonHeight = 0.16f;

        // Retry button. The empty text means the style alone supplies its look. The click sound
        // plays only when the SFX preference is nonzero and the source is not already playing, so
        // rapid clicks do not restart it.
        if(GUI.Button(new Rect(sw*0.16f, sh*0.66f, sw*buttonWidth, sh*buttonHeight), string.Empty, StyleButtonAgain))
        {
            if(PlayerPrefs.GetInt("SFX", 1) != 0)
                if(!ClickSoundAudioSource.isPlaying)
                    ClickSoundAudioSource.Play();

            // The jukebox call is skipped when no instance exists.
            if(JukeboxScript.instance != null)
                JukeboxScript.instance.Pause();

            // Set before the load so the overlay is drawn later in this same pass.
            LoadingScreenOn = true;
            // The track scene is loaded by the name formed from the ChosenTrack index: index 2
            // loads the scene named "2", and with no stored value it loads "0".
            Application.LoadLevel(PlayerPrefs.GetInt("ChosenTrack", 0).ToString());
        }

        // Back button: it plays the same guarded click sound as retry, then returns to the menu
        // scene chosen by RaceTypeInt.
        if(GUI.Button(new Rect(sw*0.60f, sh*0.66f, sw*buttonWidth, sh*buttonHeight), string.Empty, StyleButtonBack))
        {
            if(PlayerPrefs.GetInt("SFX", 1) != 0)
                if(!ClickSoundAudioSource.isPlaying)
                    ClickSoundAudioSource.Play();

            AdMobAndroid.hideBanner(false);

            // A RaceTypeInt other than 0 or 1 loads nothing, so the button then only plays the
            // sound.
            if(RaceTypeInt == 0)
                Application.LoadLevel("SingleRace");
            else if(RaceTypeInt == 1)
                Application.LoadLevel("Career");
        }


        if(LoadingScreenOn == true)
        {
            // A lower GUI.depth draws over OnGUI output from scripts with a higher depth. The box
            // is centred using the texture's own pixel size rather than screen fractions, so it
            // does not scale with resolution.
            GUI.depth = -10;
            GUI.Box(new Rect((Screen.width - TextureLoadingScreen.width)/2, (Screen.height - TextureLoadingScreen.height)/2, TextureLoadingScreen.width, TextureLoadingScreen.height), TextureLoadingScreen);
        }

        // Clears the overlay flag on any pass where no level load is in progress.
        if(Application.isLoadingLevel == false)
        {
            LoadingScreenOn = false;
        }
    }
    
    // Use this for initialization
    public void Awake()
    {

        // Awake does all computation once, before the first OnGUI, so the fields drawn there are
        // ready; the LapTimeManagerScript statics it reads must already hold the finished race's
        // values.
        AdMobAndroid.hideBanner(false);

        // With music enabled, a playing menu track below its maximum volume is faded up, while a
        // stopped track is started and faded in. The fades run as coroutines on this component, so
        // they stop if it is disabled or destroyed.
        if(PlayerPrefs.GetInt("MusicOn", 1) != 0)
        {
            if(JukeboxScript.instance != null)
            {
                if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying)
                {
                    var maxVolume = JukeboxScript.instance.MaxBackgroundMusicVolume;

                    if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume < maxVolume)
                    {
                        StartCoroutine(JukeboxScript.instance.FadeMenuBackgroundMusicIn());
                    }
                }

                if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying == false)
                {
                    JukeboxScript.instance.Play();
                    // Volume is zeroed after Play so the fade starts from silence rather than from
                    // the source's last level.
                    JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume = 0;
                    StartCoroutine(JukeboxScript.instance.FadeMenuBackgroundMusicIn());
                }
            }
        }

        // A missing key falls back to Normal mode.
        RaceMode = PlayerPrefs.GetInt("RaceMode", RaceModeType.Normal);


        if (RaceMode == RaceModeType.Normal)
        {
            MaxMoneyFromRace = 1500;

            Position = LapTimeManagerScript.ResultsPosition;

            RaceTimeFloat = LapTimeManagerScript.ResultsRaceTime;
            // Integer division gives whole minutes; the cap at 9 keeps the value a single glyph
            // and a valid list index.
            Minutes = Mathf.Min((int)RaceTimeFloat/60, 9);
            Seconds = (int)RaceTimeFloat%60;
            TensOfSeconds = Seconds/10;
            OnesOfSeconds = Seconds%10;
            // Tenths come from the total time times ten, truncated, then modulo 10: 83.47 gives
            // 834, then 4.
            OneTenthOfSeconds = (int)(RaceTimeFloat*10);
            OneTenthOfSeconds = OneTenthOfSeconds%10;

            // LINQ Min scans every recorded lap for the fastest one.
            FastestLapTimeFloat = LapTimeManagerScript.ListOfLapTimes.Min();
            FastestLapMinutes = Mathf.Min((int)FastestLapTimeFloat/60, 9);
            FastestLapSeconds = (int)FastestLapTimeFloat%60;
            FastestLapTensOfSeconds = FastestLapSeconds/10;
            FastestLapOnesOfSeconds = FastestLapSeconds%10;
            FastestLapOneTenthOfSeconds = (int)(FastestLapTimeFloat*10);
            FastestLapOneTenthOfSeconds = FastestLapOneTenthOfSeconds%10;

            // Payout is 1500 minus 100 per place, minus whole race seconds, minus whole
            // fastest-lap seconds, and is raised to 100 if lower. Example: place 2, race 83.47 s,
            // lap 27.9 s gives 1500 - 200 - 83 - 27 = 1190.
            MoneyEarned = MaxMoneyFromRace;
            MoneyEarned = MoneyEarned-(Position*100);
            MoneyEarned = MoneyEarned-(int)RaceTimeFloat;
            MoneyEarned = MoneyEarned-(int)FastestLapTimeFloat;

            if(MoneyEarned < 100)
                MoneyEarned = 100;

            // The decimal string length gives the digit count. The loop then fills the array from
            // the last slot backward with the value modulo 10, dividing by 10 each step, so 1190
            // becomes 1, 1, 9, 0.
            NumberOfDigitsInMoneyEarned = MoneyEarned.ToString().Length;
            ArrayOfDigitsInMoneyEarned = new int[NumberOfDigitsInMoneyEarned];
            var tempMoneyEarned = MoneyEarned;
            int i;
            for(i=NumberOfDigitsInMoneyEarned-1;i>=0;i--)
            {
                ArrayOfDigitsInMoneyEarned[i] = tempMoneyEarned%10;
                tempMoneyEarned = tempMoneyEarned/10;
            }
            // The winnings are added to the stored Money total and written back at once, so each
            // time this component awakes the award is credited again.
            MoneyNow = PlayerPrefs.GetInt("Money", 0)+MoneyEarned;
            PlayerPrefs.SetInt("Money", MoneyNow);
            NumberOfDigitsInMoneyNow = MoneyNow.ToString().Length;
            ArrayOfDigitsInMoneyNow = new int[NumberOfDigitsInMoneyNow];
            var tempMoneyNow = MoneyNow;
            int j;
            for(j=NumberOfDigitsInMoneyNow-1;j>=0;j--)
            {
                ArrayOfDigitsInMoneyNow[j] = tempMoneyNow%10;
                tempMoneyNow = tempMoneyNow/10;
            }
        }

        // Time Trial uses the same time split but no position, so its payout is 1500 minus the
        // whole race seconds and whole fastest-lap seconds, raised to 100 if lower.
        if(RaceMode == RaceModeType.TimeTrial)
        {
            MaxMoneyFromRace = 1500;

            RaceTimeFloat = LapTimeManagerScript.ResultsRaceTime;
            Minutes = Mathf.Min((int)RaceTimeFloat/60, 9);
            Seconds = (int)RaceTimeFloat%60;
            TensOfSeconds = Seconds/10;
            OnesOfSeconds = Seconds%10;
            OneTenthOfSeconds = (int)(RaceTimeFloat*10);
            OneTenthOfSeconds = OneTenthOfSeconds%10;
            
            FastestLapTimeFloat = LapTimeManagerScript.ListOfLapTimes.Min();
            FastestLapMinutes = Mathf.Min((int)FastestLapTimeFloat/60, 9);
            FastestLapSeconds = (int)FastestLapTimeFloat%60;
            FastestLapTensOfSeconds = FastestLapSeconds/10;
            FastestLapOnesOfSeconds = FastestLapSeconds%10;
            FastestLapOneTenthOfSeconds = (int)(FastestLapTimeFloat*10);
            FastestLapOneTenthOfSeconds = FastestLapOneTenthOfSeconds%10;

            MoneyEarned = MaxMoneyFromRace;
            MoneyEarned = MoneyEarned-(int)RaceTimeFloat;
            MoneyEarned = MoneyEarned-(int)FastestLapTimeFloat;

            if(MoneyEarned < 100)
                MoneyEarned = 100;

            NumberOfDigitsInMoneyEarned = MoneyEarned.ToString().Length;
            ArrayOfDigitsInMoneyEarned = new int[NumberOfDigitsInMoneyEarned];
            var tempMoneyEarned = MoneyEarned;
            int i;
            for(i=NumberOfDigitsInMoneyEarned-1;i>=0;i--)
            {
                ArrayOfDigitsInMoneyEarned[i] = tempMoneyEarned%10;
                tempMoneyEarned = tempMoneyEarned/10;
            }
            MoneyNow = PlayerPrefs.GetInt("Money", 0)+MoneyEarned;
            PlayerPrefs.SetInt("Money", MoneyNow);
            NumberOfDigitsInMoneyNow = MoneyNow.ToString().Length;
            ArrayOfDigitsInMoneyNow = new int[NumberOfDigitsInMoneyNow];
            var tempMoneyNow = MoneyNow;
            int j;
            for(j=NumberOfDigitsInMoneyNow-1;j>=0;j--)
            {
                ArrayOfDigitsInMoneyNow[j] = tempMoneyNow%10;
                tempMoneyNow = tempMoneyNow/10;
            }
        }

        // Elimination reads position and race time only; no fastest lap is taken in this mode.
        if(RaceMode == RaceModeType.Elimination)
        {
            MaxMoneyFromRace = 1500;

            Position = LapTimeManagerScript.ResultsPosition;

            RaceTimeFloat = LapTimeManagerScript.ResultsRaceTime;
            Minutes = Mathf.Min((int)RaceTimeFloat/60, 9);
            Seconds = (int)RaceTimeFloat%60;
            TensOfSeconds = Seconds/10;
            OnesOfSeconds = Seconds%10;
            OneTenthOfSeconds = (int)(RaceTimeFloat*10);
            OneTenthOfSeconds = OneTenthOfSeconds%10;

            MoneyEarned = MaxMoneyFromRace;
            MoneyEarned = MoneyEarned-(Position*100);

            MoneyEarned = MoneyEarned+(int)RaceTimeFloat;

            if(MoneyEarned < 100)
                MoneyEarned = 100;
            
            NumberOfDigitsInMoneyEarned = MoneyEarned.ToString().Length;
            ArrayOfDigitsInMoneyEarned = new int[NumberOfDigitsInMoneyEarned];
            var tempMoneyEarned = MoneyEarned;
            int i;
            for(i=NumberOfDigitsInMoneyEarned-1;i>=0;i--)
            {
                ArrayOfDigitsInMoneyEarned[i] = tempMoneyEarned%10;
                tempMoneyEarned = tempMoneyEarned/10;
            }
            MoneyNow = PlayerPrefs.GetInt("Money", 0)+MoneyEarned;
            PlayerPrefs.SetInt("Money", MoneyNow);
            NumberOfDigitsInMoneyNow = MoneyNow.ToString().Length;
            ArrayOfDigitsInMoneyNow = new int[NumberOfDigitsInMoneyNow];
            var tempMoneyNow = MoneyNow;
            int j;
            for(j=NumberOfDigitsInMoneyNow-1;j>=0;j--)
            {
                ArrayOfDigitsInMoneyNow[j] = tempMoneyNow%10;
                tempMoneyNow = tempMoneyNow/10;
            }
        }

        // A missing key falls back to SingleRace.
        RaceType = PlayerPrefs.GetString("RaceType", "SingleRace");

        if(RaceType == "SingleRace")
            RaceTypeInt = 0;
        else if(RaceType == "Career")
            RaceTypeInt = 1;

        if(RaceType == "Career")
        {
            // The index picks the kind of goal. Levels 0, 3 and 5 need a fastest lap at or under
            // CareerGoalTime (default 0), and levels 1, 2, 4, 6 and 7 need a place at or under
            // CareerGoalPosition (default 4). Indices above 7 leave CareerLevelPassed unchanged.
            ChosenCareerLevelIndex = PlayerPrefs.GetInt("ChosenCareerLevelIndex", 0);

            // The fastest lap is truncated to tenths to match the displayed value: 27.96 s becomes
            // 279, then 27.9, before it is compared with the goal.
            var fastestLapTenths = (int)(FastestLapTimeFloat*10);
            var fastestLapTimeToTenths = (float)fastestLapTenths/10;

            if(ChosenCareerLevelIndex == 0)         // Levels
            {
                if(fastestLapTimeToTenths <= PlayerPrefs.GetFloat("CareerGoalTime", 0f))
                    CareerLevelPassed = true;
                else
                    CareerLevelPassed = false;
            }
            else if(ChosenCareerLevelIndex == 1)
            {
                if(Position <= PlayerPrefs.GetInt("CareerGoalPosition", 4))
                    CareerLevelPassed = true;
                else
                    CareerLevelPassed = false;
            }
            else if(ChosenCareerLevelIndex == 2)
            {
                if(Position <= PlayerPrefs.GetInt("CareerGoalPosition", 4))
                    CareerLevelPassed = true;
                else
                    CareerLevelPassed = false;
            }
            else if(ChosenCareerLevelIndex == 3)
            {
                if(fastestLapTimeToTenths <= PlayerPrefs.GetFloat("CareerGoalTime", 0f))
                {
                    CareerLevelPassed = true;
                    // Passing level 3 also writes 0 to Track2Locked.
                    PlayerPrefs.SetInt("Track2Locked", 0);
                }
                else
                    CareerLevelPassed = false;
            }
            else if(ChosenCareerLevelIndex == 4)
            {
                if(Position <= PlayerPrefs.GetInt("CareerGoalPosition", 4))
                    CareerLevelPassed = true;
                else
                    CareerLevelPassed = false;
            }
            else if(ChosenCareerLevelIndex == 5)
            {
                if(fastestLapTimeToTenths <= PlayerPrefs.GetFloat("CareerGoalTime", 0f))
                    CareerLevelPassed = true;
                else
                    CareerLevelPassed = false;
            }
            else if(ChosenCareerLevelIndex == 6)
            {
                if(Position <= PlayerPrefs.GetInt("CareerGoalPosition", 4))
                    CareerLevelPassed = true;
                else
                    CareerLevelPassed = false;
            }
            else if(ChosenCareerLevelIndex == 7)
            {
                if(Position <= PlayerPrefs.GetInt("CareerGoalPosition", 4))
                {
                    CareerLevelPassed = true;
                    // Passing level 7 also writes 0 to Track3Locked.
                    PlayerPrefs.SetInt("Track3Locked", 0);
                }
                else
                    CareerLevelPassed = false;
            }

            // Check Highest Level CareerLevelIndex and increment that.
            if(CareerLevelPassed)
            {
                // On a pass, CareerLevelIndex becomes the chosen index plus one when the chosen
                // index is below CareerLevelIndexMax; otherwise it is set to CareerLevelIndexMax.
                // With a max of 5, passing level 2 stores 3 and passing level 5 stores 5.
                var tempHighestCareerLevel = PlayerPrefs.GetInt("CareerLevelIndexMax", 0);

                if(ChosenCareerLevelIndex >= tempHighestCareerLevel)
                    PlayerPrefs.SetInt("CareerLevelIndex", tempHighestCareerLevel);
                else
                    PlayerPrefs.SetInt("CareerLevelIndex", ChosenCareerLevelIndex+1);
            }
        }
    }
}
