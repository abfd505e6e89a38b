/*
 * Holds the shared state of a partial MonoBehaviour that drives race timing, positions and
 * on-screen digit displays. Three groups of GUITexture holders and lists, prefixed F, R and E,
 * share one layout of minutes, two separators, tens, ones and tenths of seconds, each with current
 * values, previous values and the last active GameObject per digit position. Static fields keep
 * race results and progress flags shared by every instance and across scene loads. While the
 * component is enabled it keeps the device screen from sleeping.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public partial class LapTimeManagerScript : MonoBehaviour
{
	/// <summary>
	/// These are public on a MonoBehaviour, so Unity serializes them and they are assigned in the
	/// Inspector rather than in code.
	/// </summary>
	public CameraScript ScriptForCamera;
	public TouchInputScript TouchInput;
	public CarScript ScriptForCar;
	public CoinBoostScript CoinBoost;
	public GUITexture GUITextureHolderCornerWarningSign;
	public GUITexture GUITextureHolderLapNumberLabel;
	public GUITexture GUITextureHolderPositionLabel;
	public GUITexture GUITextureHolderRaceOverLabel;
	public GUITexture GUITextureHolderRaceTimeLabel;
	public GUITexture GUITextureHolderFastestLapTimeLabel;
	public GUITexture GUITextureHolderEliminationTimerLabel;
	public GameObject GUITextureHolderRaceTimeDigitsGameObject;
	public GameObject GUITextureHolderFastestLapTimeDigitsGameObject;
	public GameObject GUITextureHolderEliminationTimerDigitsGameObject;
	/// <summary>
	/// F group display: one holder per character slot, with a separator holder on each side of the
	/// two-digit seconds.
	/// </summary>
	public GUITexture GUITextureFHolderMinutes;
	public GUITexture GUITextureFHolderDoublePointFirst;
	public GUITexture GUITextureFHolderDoublePointSecond;
	public GUITexture GUITextureFHolderOnesOfSeconds;
	public GUITexture GUITextureFHolderTensOfSeconds;
	public GUITexture GUITextureFHolderOneTenthOfSeconds;
	/// <summary>
	/// Initialised with new so the lists are never null; Unity overwrites them with any Inspector
	/// contents when the object loads.
	/// </summary>
	public List<GUITexture> ListOfFMinutes = new List<GUITexture>();
	public List<GUITexture> ListOfFOnesOfSeconds = new List<GUITexture>();
	public List<GUITexture> ListOfFTensOfSeconds = new List<GUITexture>();
	public List<GUITexture> ListOfFOneTenthOfSeconds = new List<GUITexture>();
	/// <summary>
	/// Seconds is kept alongside its tens and ones split, and each value has a Previous copy, so a
	/// digit slot's old and new state can be compared.
	/// </summary>
	private int FMinutes;
	private int FSeconds;
	private int FTensOfSeconds;
	private int FOnesOfSeconds;
	private int FOneTenthOfSeconds;
	private int FPreviousMinutes;
	private int FPreviousSeconds;
	private int FPreviousTensOfSeconds;
	private int FPreviousOnesOfSeconds;
	private int FPreviousOneTenthOfSeconds;
	/// <summary>
	/// Last GameObject made active in each digit slot of the F group; null until first assigned.
	/// </summary>
	private GameObject FPreviousActiveMinutesGameObject;
	private GameObject FPreviousActiveTensOfSecondsGameObject;
	private GameObject FPreviousActiveOnesOfSecondsGameObject;
	private GameObject FPreviousActiveOneTenthOfSecondsGameObject;
	/// <summary>
	/// R group repeats the F group layout field for field.
	/// </summary>
	public GUITexture GUITextureRHolderMinutes;
	public GUITexture GUITextureRHolderDoublePointFirst;
	public GUITexture GUITextureRHolderDoublePointSecond;
	public GUITexture GUITextureRHolderOnesOfSeconds;
	public GUITexture GUITextureRHolderTensOfSeconds;
	public GUITexture GUITextureRHolderOneTenthOfSeconds;
	public List<GUITexture> ListOfRMinutes = new List<GUITexture>();
	public List<GUITexture> ListOfROnesOfSeconds = new List<GUITexture>();
	public List<GUITexture> ListOfRTensOfSeconds = new List<GUITexture>();
	public List<GUITexture> ListOfROneTenthOfSeconds = new List<GUITexture>();
	private int RMinutes;
	private int RSeconds;
	private int RTensOfSeconds;
	private int ROnesOfSeconds;
	private int ROneTenthOfSeconds;
	private int RPreviousMinutes;
	private int RPreviousSeconds;
	private int RPreviousTensOfSeconds;
	private int RPreviousOnesOfSeconds;
	private int RPreviousOneTenthOfSeconds;
	private GameObject RPreviousActiveMinutesGameObject;
	private GameObject RPreviousActiveTensOfSecondsGameObject;
	private GameObject RPreviousActiveOnesOfSecondsGameObject;
	private GameObject RPreviousActiveOneTenthOfSecondsGameObject;
	/// <summary>
	/// E group repeats the same layout again.
	/// </summary>
	public GUITexture GUITextureEHolderMinutes;
	public GUITexture GUITextureEHolderDoublePointFirst;
	public GUITexture GUITextureEHolderDoublePointSecond;
	public GUITexture GUITextureEHolderOnesOfSeconds;
	public GUITexture GUITextureEHolderTensOfSeconds;
	public GUITexture GUITextureEHolderOneTenthOfSeconds;
	public List<GUITexture> ListOfEMinutes = new List<GUITexture>();
	public List<GUITexture> ListOfEOnesOfSeconds = new List<GUITexture>();
	public List<GUITexture> ListOfETensOfSeconds = new List<GUITexture>();
	public List<GUITexture> ListOfEOneTenthOfSeconds = new List<GUITexture>();
	private int EMinutes;
	private int ESeconds;
	private int ETensOfSeconds;
	private int EOnesOfSeconds;
	private int EOneTenthOfSeconds;
	private int EPreviousMinutes;
	private int EPreviousSeconds;
	private int EPreviousTensOfSeconds;
	private int EPreviousOnesOfSeconds;
	private int EPreviousOneTenthOfSeconds;
	private GameObject EPreviousActiveMinutesGameObject;
	private GameObject EPreviousActiveTensOfSecondsGameObject;
	private GameObject EPreviousActiveOnesOfSecondsGameObject;
	private GameObject EPreviousActiveOneTenthOfSecondsGameObject;
	/// <summary>
	/// Private and unmarked, so Unity does not serialize it; it starts empty in every instance.
	/// </summary>
	private List<GUITexture> ListOfStartingLightNumbers = new List<GUITexture>();
	/// <summary>
	/// Unity never serializes statics, so these values live for the application's lifetime and
	/// persist into other scenes until reassigned.
	/// </summary>
	[System.NonSerialized]
	public static List<float> ListOfLapTimes = new List<float>();
	[System.NonSerialized]
	public static int ResultsPosition;
	[System.NonSerialized]
	public static float ResultsRaceTime;
	[System.NonSerialized]
	public static bool Intermediate1IsPassedForPlayer;
	[System.NonSerialized]
	public static bool Intermediate2IsPassedForPlayer;
	[System.NonSerialized]
	public static bool RaceFinishedForPlayer;
	/// <summary>
	/// Static flag shared by all instances; it stays set across scene loads unless code resets it.
	/// </summary>
	[System.NonSerialized]
	public static bool LoadResultsSceneCalled;
	private List<Texture2D> ListOfLapNumberTextures = new List<Texture2D>();
	private Texture2D[]  ArrayOfLapNumberTextures;
	private List<Texture2D> ListOfPositionTextures = new List<Texture2D>();
	private List<Texture2D> ListOfNumberTextures = new List<Texture2D>();
	/// <summary>
	/// Start positions are kept per track number 0 to 4, plus the ArrayOfPosAndRotAtStart array,
	/// while the car setting arrays below cover track numbers 0 to 3 only.
	/// </summary>
	private Vector4[] ArrayOfPosAndRotAtStart;
	private Vector4[] ArrayOfPosAndRotAtStartInTrack0;
	private Vector4[] ArrayOfPosAndRotAtStartInTrack1;
	private Vector4[] ArrayOfPosAndRotAtStartInTrack2;
	private Vector4[] ArrayOfPosAndRotAtStartInTrack3;
	private Vector4[] ArrayOfPosAndRotAtStartInTrack4;
	private float[] ArrayOfCarSettingsForTrack0;
	private float[] ArrayOfCarAISettingsForTrack0;
	private float[] ArrayOfCarSettingsForTrack1;
	private float[] ArrayOfCarAISettingsForTrack1;
	private float[] ArrayOfCarSettingsForTrack2;
	private float[] ArrayOfCarAISettingsForTrack2;
	private float[] ArrayOfCarSettingsForTrack3;
	private float[] ArrayOfCarAISettingsForTrack3;
	private Texture2D CornerHardLeft;
	private Texture2D CornerHardRight;
	/// <summary>
	/// Float start time paired with an int duration in whole units for the corner warning sign.
	/// </summary>
	public float WarningSignShowingStartTime;
	public int DurationForCornerWarningSign;
	public AudioSource AudiosSourceRaceBackgroundMusic;
	public AudioSource AudioSourceStartNumberSound;
	public AudioSource AudioSourceStartNumberGoSound;
	public int AccelerationCurrentUpgradeInt;
	public int BoostDurationCurrentUpgradeInt;
	public int HandlingCurrentUpgradeInt;
	public int HighSpeedCurrentUpgradeInt;
	/// <summary>
	/// One public position field per AI index 0 to 2, plus one for the player car and a private
	/// previous copy of it.
	/// </summary>
	public int PositionForCarAIAtIndex0;
	public int PositionForCarAIAtIndex1;
	public int PositionForCarAIAtIndex2;
	public int PositionForCar;
	private int PreviousPositionForCar;
	private int NumberOfLaps;
	private int LastLap;
	/// <summary>
	/// Public, so the lights state and its duration can be read by other scripts or set in the
	/// Inspector.
	/// </summary>
	public bool StartingLightsAreOn;
	private float StartTimeAfterLights;
	public float StartingLightsAreOnDuration;
	private int WaitThisAmountOfSecondsToLoadResultsAfterRaceFinished;
	public int RaceMode;
	public float FastestLapTime;
	public float PreviousFastestLapTime;
	public int ChosenTrackNumber;
	public GameObject[] ArrayOfPlayerCarGameObjects;
	public List<GameObject> ListOfCarAIGameObjects = new List<GameObject>();
	private GameObject ChosenCarObject;
	public int ChosenCarNumber;
	public int LapNumberForCar;
	public float RaceTimeForCar;
	public List<GameObject> ListOfChosenCarAIGameObjects = new List<GameObject>();
	/// <summary>
	/// Parallel per-AI arrays; their lengths come from Inspector data or other code and must line
	/// up by index.
	/// </summary>
	public CarAIScript[] ArrayOfScriptForChosenCarAIs;
	public int[] ArrayOfLapNumbersForCarAIs;
	public bool[] ArrayOfCarIsAheadCarAIs;
	public float EliminationCurrentTime;
	public float EliminationMaxTime;
	private int SteeringMode;
	public int NumberOfCarsEliminated;
	/// <summary>
	/// Stops the device screen from dimming or locking while this component is enabled.
	/// </summary>
	void OnEnable()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	/// <summary>
	/// Restores the device's own sleep setting when the component is disabled, and Unity also calls
	/// this when the object is destroyed, so NeverSleep does not outlive the race.
	/// </summary>
	void OnDisable()
	{	
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
}
