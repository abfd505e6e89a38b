/*
 * Runs the upgrade shop screen for the chosen car. Awake loads the textures and click sound, then
 * reads the saved money, car index and four upgrade levels from PlayerPrefs and derives each
 * upgrade's price. OnGUI redraws the screen on every GUI pass and handles the four buy buttons and
 * the back button. Each upgrade follows the same pattern: a level from 0 to 4 indexes a
 * five-texture list, and a purchase saves the new level, charges the old price through
 * CalculateMoneyNow and recomputes the price. Money is kept both as an int and as a digit array
 * drawn with ten number textures, so the two are refreshed together. Awake must run before OnGUI,
 * because every list OnGUI indexes is filled there.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UpgradesScript : MonoBehaviour
{
    /// <summary>
    /// Screen width and height in pixels, refreshed at the start of Awake and of each OnGUI pass.
    /// Every layout rectangle is these values times a fraction.
    /// </summary>
    float sw;
    float sh;

    public GUITexture GUITextureBackgroundImage;

    public Texture TextureHeaderUpgradesImage;
    public GUIStyle StyleButtonBack;
    public GUIStyle StyleButtonBuy;
    public GUIStyle StyleButtonUpgradeCar;

    public Texture TextureInfo;

    public Texture TextureMoney;

    public AudioSource ClickSoundAudioSource;
    public AudioSource BuySoundAudioSource;

    /// <summary>
    /// Set when the back button starts a scene load. While it is true, OnGUI draws
    /// TextureLoadingScreen on top, and it is cleared in any pass where no level is loading.
    /// </summary>
    private bool LoadingScreenOn;
    public Texture TextureLoadingScreen;

	/// <summary>
	/// Awake activates only the entry at ChosenCarIndex. That index is read from the ChosenCar
	/// pref, which defaults to 0.
	/// </summary>
	public GameObject[] ArrayOfCars;
	public int ChosenCarIndex;

    /// <summary>
    /// Ten digit images at indexes 0 to 9, filled in order by InitializeGUITexturesAndTextures, so
    /// each value in ArrayOfDigitsInMoneyNow indexes its own image.
    /// </summary>
    public List<Texture2D> ListOfNumberTextures = new List<Texture2D>();
    public int NumberOfDigitsInMoneyNow;
    /// <summary>
    /// Decimal digits of Money, most significant first, with NumberOfDigitsInMoneyNow entries.
    /// Awake and CalculateMoneyNow rebuild it whenever Money is set.
    /// </summary>
    public int[] ArrayOfDigitsInMoneyNow;
    public int Money;

    /// <summary>
    /// Five textures per upgrade, one for each level from 0 to 4, so a current level indexes its
    /// image directly.
    /// </summary>
    public List<Texture2D> ListOfAccelerationTextures = new List<Texture2D>();
    public List<Texture2D> ListOfBoostDurationTextures = new List<Texture2D>();
    public List<Texture2D> ListOfHandlingTextures = new List<Texture2D>();
    public List<Texture2D> ListOfHighSpeedTextures = new List<Texture2D>();

	/// <summary>
	/// Saved upgrade levels for the chosen car. The buy buttons keep each one between 0 and 4.
	/// </summary>
	public int AccelerationCurrentUpgradeInt;
	public int BoostDurationCurrentUpgradeInt;
	public int HandlingCurrentUpgradeInt;
	public int HighSpeedCurrentUpgradeInt;

    /// <summary>
    /// Price of the next level, always level * 1200 + 1200. For example, level 0 costs 1200 and
    /// level 3 costs 4800.
    /// </summary>
    public int AccelerationUpgradeCurrentPrice;
    public int BoostDurationUpgradeCurrentPrice;
    public int HandlingUpgradeCurrentPrice;
    public int HighSpeedUpgradeCurrentPrice;

    /// <summary>
    /// InfoTextureIndex picks the message drawn under the upgrades: 0 is the empty message, 1 the
    /// all-upgrades-bought message and 2 the not-enough-money message.
    /// </summary>
    public List<Texture2D> ListOfInfoTextures = new List<Texture2D>();
    public int InfoTextureIndex;

    void OnGUI()
    {
		
		sw = Screen.width;
		sh = Screen.height;
		
		// Stretches the background GUITexture to the current screen size on every pass, so a
		// resize is followed. The inset is a Rect struct copy, so it must be written back.
		Rect backgroundInset = GUITextureBackgroundImage.pixelInset;
		backgroundInset.width = sw;
		backgroundInset.height = sh;
		GUITextureBackgroundImage.pixelInset = backgroundInset;
		
		GUI.DrawTexture( new Rect(sw * 0.325f, sh * 0, sw * 0.36f, sh * 0.17f), TextureHeaderUpgradesImage);

        GUI.DrawTexture(new Rect(sw * 0.7f, sh * 0.11f, sw * 0.32f, sh * 0.07f), TextureMoney);

        // Draws the money digits left to right, stepping 1.4% of the screen width per digit. For
        // example, 3600 gives four textures at x = 0.800, 0.814, 0.828 and 0.842 of the width.
        for (int i = 0; i < NumberOfDigitsInMoneyNow; i += 1)
        {
            GUI.DrawTexture(new Rect(sw * ( 0.8f + (i * 0.014f)), sh * 0.115f, sw * 0.03f, sh * 0.06f), ListOfNumberTextures[ArrayOfDigitsInMoneyNow[i]]);
        }

		// Shows the message picked by the last buy click. It resets to the empty message only
		// after a successful purchase.
		GUI.DrawTexture(new Rect(sw * 0.5f, sh * 0.6f, sw * 0.7f, sh * 0.07f), ListOfInfoTextures[InfoTextureIndex]);

        // The first column holds the level images and the second column the buy buttons. Each row
        // below moves down by 0.16 of the screen height.
        float xPos = 0.05f;
        float width = 0.26f;
        float height = 0.16f;


        float xPosSecond = 0.32f;
        float widthSecond = 0.15f;
        float heightSecond = 0.13f;

        // High speed row. Its branches are checked in order, so at level 4 the all-upgrades
        // message is shown even when money is also short.
        GUI.DrawTexture(new Rect(sw * xPos, sh * 0.18f, sw * width, sh * height), ListOfHighSpeedTextures[HighSpeedCurrentUpgradeInt]);
        if (GUI.Button(new Rect(sw * xPosSecond, sh * 0.2f, sw * widthSecond, sh * heightSecond), "", StyleButtonBuy))
        {
            // A purchase needs enough money and a level below 4, the last index of the
            // five-texture list.
            if (Money >= HighSpeedUpgradeCurrentPrice && HighSpeedCurrentUpgradeInt < 4)
            {
                // The SFX pref defaults to 1, and any nonzero value enables sounds. A sound that
                // is already playing is not restarted.
                if (PlayerPrefs.GetInt("SFX", 1) != 0 && !BuySoundAudioSource.isPlaying)
                    BuySoundAudioSource.Play();

                // Saves level + 1 before incrementing, then charges the old price before
                // recomputing it; swapping those steps would charge the next tier's price. For
                // example, level 1 with 5000 money saves level 2, leaves 5000 - 2400 = 2600 and
                // sets the new price to 3600.
                PlayerPrefs.SetInt("Car" + ChosenCarIndex.ToString() + "HighSpeedUpgrade", HighSpeedCurrentUpgradeInt + 1);
                HighSpeedCurrentUpgradeInt += 1;
                CalculateMoneyNow(HighSpeedUpgradeCurrentPrice);
                HighSpeedUpgradeCurrentPrice = HighSpeedCurrentUpgradeInt * 1200 + 1200;
                InfoTextureIndex = 0;
            }
            else if (HighSpeedCurrentUpgradeInt == 4)
            {
                if (PlayerPrefs.GetInt("SFX", 1) != 0)
                {
                    if(!ClickSoundAudioSource.isPlaying)
                        ClickSoundAudioSource.Play();
                }
                InfoTextureIndex = 1;
            }
            else if(Money < HighSpeedUpgradeCurrentPrice)
            {
                if (PlayerPrefs.GetInt("SFX", 1) != 0)
                {
                    if(!ClickSoundAudioSource.isPlaying)
                        ClickSoundAudioSource.Play();
                }
                InfoTextureIndex = 2;
            }
        }

        // Acceleration row, with the same purchase, max-level and short-money branches as the high
        // speed row but its own pref key.
        GUI.DrawTexture(new Rect(sw * xPos, sh * 0.34f, sw * width, sh * height), ListOfAccelerationTextures[AccelerationCurrentUpgradeInt]);
        if (GUI.Button(new Rect(sw * xPosSecond, sh * 0.36f, sw * widthSecond, sh * heightSecond), "", StyleButtonBuy))
        {
            if (Money >= AccelerationUpgradeCurrentPrice && AccelerationCurrentUpgradeInt < 4 )
            {
                if (PlayerPrefs.GetInt("SFX", 1) != 0 && !BuySoundAudioSource.isPlaying)
                    BuySoundAudioSource.Play();

                PlayerPrefs.SetInt("Car" + ChosenCarIndex.ToString() + "AccelerationUpgrade", AccelerationCurrentUpgradeInt + 1);
                AccelerationCurrentUpgradeInt += 1;
                CalculateMoneyNow(AccelerationUpgradeCurrentPrice);
                AccelerationUpgradeCurrentPrice = AccelerationCurrentUpgradeInt * 1200 + 1200;
                InfoTextureIndex = 0;
            }
            else if (AccelerationCurrentUpgradeInt == 4)
            {
                if (PlayerPrefs.GetInt("SFX", 1) != 0)
                {
                    if(!ClickSoundAudioSource.isPlaying)
                        ClickSoundAudioSource.Play();
                }
                InfoTextureIndex = 1;
            }
            else if(Money < AccelerationUpgradeCurrentPrice)
            {
                if (PlayerPrefs.GetInt("SFX", 1) != 0)
                {
                    if(!ClickSoundAudioSource.isPlaying)
                        ClickSoundAudioSource.Play();
                }
                InfoTextureIndex = 2;
            }
        }

        // Handling row, using the same branch order and price formula as the rows above.
        GUI.DrawTexture(new Rect(sw * xPos, sh * 0.5f, sw * width, sh * height), ListOfHandlingTextures[HandlingCurrentUpgradeInt]);
        if (GUI.Button(new Rect(sw * xPosSecond, sh * 0.52f, sw * widthSecond, sh * heightSecond), "", StyleButtonBuy))
        {
            if (Money >= HandlingUpgradeCurrentPrice && HandlingCurrentUpgradeInt < 4)
            {
                if (PlayerPrefs.GetInt("SFX", 1) != 0 && !BuySoundAudioSource.isPlaying)
                    BuySoundAudioSource.Play();

                PlayerPrefs.SetInt("Car" + ChosenCarIndex.ToString() + "HandlingUpgrade", HandlingCurrentUpgradeInt + 1);
                HandlingCurrentUpgradeInt += 1;
                CalculateMoneyNow(HandlingUpgradeCurrentPrice);
                HandlingUpgradeCurrentPrice = HandlingCurrentUpgradeInt * 1200 + 1200;
                InfoTextureIndex = 0;
            }
            else if (HandlingCurrentUpgradeInt == 4)
            {
                if (PlayerPrefs.GetInt("SFX", 1) != 0)
                {
                    if(!ClickSoundAudioSource.isPlaying)
                        ClickSoundAudioSource.Play();
                }
                InfoTextureIndex = 1;
            }
            else if(Money < HandlingUpgradeCurrentPrice)
            {
                if (PlayerPrefs.GetInt("SFX", 1) != 0)
                {
                    if(!ClickSoundAudioSource.isPlaying)
                        ClickSoundAudioSource.Play();
                }
                InfoTextureIndex = 2;
            }
        }

        // Boost duration row, the last of the four upgrades, following the same pattern.
        GUI.DrawTexture(new Rect(sw * xPos, sh * 0.66f, sw * width, sh * height), ListOfBoostDurationTextures[BoostDurationCurrentUpgradeInt]);
        if (GUI.Button(new Rect(sw * xPosSecond, sh * 0.68f, sw * widthSecond, sh * heightSecond), "", StyleButtonBuy))
        {
            if (Money >= BoostDurationUpgradeCurrentPrice && BoostDurationCurrentUpgradeInt < 4)
            {
                if (PlayerPrefs.GetInt("SFX", 1) != 0 && !BuySoundAudioSource.isPlaying)
                    BuySoundAudioSource.Play();

                PlayerPrefs.SetInt("Car" + ChosenCarIndex.ToString() + "BoostDurationUpgrade", BoostDurationCurrentUpgradeInt + 1);
                BoostDurationCurrentUpgradeInt += 1;
                CalculateMoneyNow(BoostDurationUpgradeCurrentPrice);
                BoostDurationUpgradeCurrentPrice = BoostDurationCurrentUpgradeInt * 1200 + 1200;
                InfoTextureIndex = 0;
            }
            else if (BoostDurationCurrentUpgradeInt == 4)
            {
                if (PlayerPrefs.GetInt("SFX", 1) != 0)
                {
                    if(!ClickSoundAudioSource.isPlaying)
                        ClickSoundAudioSource.Play();
                }
                InfoTextureIndex = 1;
            }
            else if(Money < BoostDurationUpgradeCurrentPrice)
            {
                if (PlayerPrefs.GetInt("SFX", 1) != 0)
                {
                    if(!ClickSoundAudioSource.isPlaying)
                        ClickSoundAudioSource.Play();
                }
                InfoTextureIndex = 2;
            }
        }

        // The back button turns on the loading overlay and loads the scene named by the RaceType
        // pref, which defaults to SingleRace. A value other than SingleRace or Career loads no
        // scene.
        if (GUI.Button(new Rect(sw * 0.7f, sh * 0.66f, sw * width, sh * height), "", StyleButtonBack))
        {
            if (PlayerPrefs.GetInt("SFX", 1) != 0)
            {
                if(!ClickSoundAudioSource.isPlaying)
                    ClickSoundAudioSource.Play();
            }
            LoadingScreenOn = true;
            if (PlayerPrefs.GetString("RaceType", "SingleRace") == "SingleRace")
                Application.LoadLevel("SingleRace");
            else if (PlayerPrefs.GetString("RaceType", "SingleRace") == "Career")
                Application.LoadLevel("Career");
        }
			
        // Loading object
        if (LoadingScreenOn) 
		{
			
			// A lower GUI.depth draws this GUI in front of GUI with a higher depth. The box is
			// centred with integer pixel math based on the texture's own size.
			GUI.depth = -10;
			GUI.Box(new Rect( ((Screen.width - TextureLoadingScreen.width) / 2), ((Screen.height - TextureLoadingScreen.height) /2), TextureLoadingScreen.width, TextureLoadingScreen.height), TextureLoadingScreen);
        }
		// Clears the flag in any pass where Application reports no level loading, so the overlay
		// stays only while a load is in progress.
		if(Application.isLoadingLevel == false) LoadingScreenOn = false;
				
	}
	
	void Awake () 
	{
		
		// Screen size is read first because InitializeGUITexturesAndTextures uses sw and sh to
		// size the background.
		sw = Screen.width;
		sh = Screen.height;

		InitializeGUITexturesAndTextures();
		
		// Clicks play from the AudioSource on the object named Main Camera, using the ButtonClick
		// clip from Resources at volume 0.2.
		ClickSoundAudioSource = (AudioSource)GameObject.Find("Main Camera").GetComponent(typeof(AudioSource));
        ClickSoundAudioSource.clip = (AudioClip)Resources.Load("ButtonClick");
        ClickSoundAudioSource.volume = 0.2f;

		// The chosen car index picks which car object is shown and also forms the Car<index>
		// prefix of every upgrade pref key.
		ChosenCarIndex = PlayerPrefs.GetInt("ChosenCar", 0);
		ArrayOfCars[ChosenCarIndex].SetActive(true);



        // Splits the saved money into decimal digits from the last position backward. For example,
        // 3600 has length 4, and the loop stores 0, 0, 6 and 3 at indexes 3 down to 0, giving [3,
        // 6, 0, 0].
        int moneyStartInt = PlayerPrefs.GetInt("Money", 0);
        int moneyTemp = moneyStartInt;
		Money = moneyStartInt;
		
		NumberOfDigitsInMoneyNow = moneyStartInt.ToString().Length;
		ArrayOfDigitsInMoneyNow = new int[NumberOfDigitsInMoneyNow];
		
		for(int i = NumberOfDigitsInMoneyNow - 1; i >= 0; i--)
		{
			ArrayOfDigitsInMoneyNow[i] = moneyTemp % 10;
			moneyTemp /= 10;
		}


		// A car with no saved upgrades starts at level 0 in all four.
		AccelerationCurrentUpgradeInt = PlayerPrefs.GetInt("Car" + ChosenCarIndex.ToString() + "AccelerationUpgrade", 0);
		BoostDurationCurrentUpgradeInt = PlayerPrefs.GetInt("Car" + ChosenCarIndex.ToString() + "BoostDurationUpgrade", 0);
		HandlingCurrentUpgradeInt = PlayerPrefs.GetInt("Car" + ChosenCarIndex.ToString() + "HandlingUpgrade", 0);
		HighSpeedCurrentUpgradeInt = PlayerPrefs.GetInt("Car" + ChosenCarIndex.ToString() + "HighSpeedUpgrade", 0);

        // Uses the same formula as the buy buttons, so a reopened screen shows the price that
        // follows the saved level.
        AccelerationUpgradeCurrentPrice = AccelerationCurrentUpgradeInt * 1200 + 1200;
        BoostDurationUpgradeCurrentPrice = BoostDurationCurrentUpgradeInt * 1200 + 1200;
        HandlingUpgradeCurrentPrice = HandlingCurrentUpgradeInt * 1200 + 1200;
        HighSpeedUpgradeCurrentPrice = HighSpeedCurrentUpgradeInt * 1200 + 1200;
    }


    /// <summary>
    /// Subtracts moneyToReduce from Money, saves the result under the Money pref and rebuilds the
    /// digit array as Awake does. The callers in this class pass a price only after checking that
    /// Money covers it.
    /// </summary>
    public void CalculateMoneyNow(int moneyToReduce)
    {
        int moneyStartInt = Money;
        moneyStartInt -= moneyToReduce;
        int moneyTemp = moneyStartInt;

        Money = moneyStartInt;
        PlayerPrefs.SetInt("Money", Money);

        NumberOfDigitsInMoneyNow = moneyStartInt.ToString().Length;
        ArrayOfDigitsInMoneyNow = new int[NumberOfDigitsInMoneyNow];

        for (int i = NumberOfDigitsInMoneyNow - 1; i >= 0; i--)
        {
            ArrayOfDigitsInMoneyNow[i] = moneyTemp % 10;
            moneyTemp /= 10;
        }
    }

    /// <summary>
    /// Finds the scene object named GUITextureBackgroundImage and loads every texture from
    /// Resources by path. The lists are appended to, so the order of the Add calls sets each
    /// texture's index.
    /// </summary>
    public void InitializeGUITexturesAndTextures()
    {
        GUITextureBackgroundImage = (GUITexture)GameObject.Find("GUITextureBackgroundImage").GetComponent(typeof(GUITexture));
        GUITextureBackgroundImage.texture = (Texture2D)Resources.Load("BackgroundImage", typeof(Texture2D));
        Rect backgroundInset = GUITextureBackgroundImage.pixelInset;
        backgroundInset.width = sw;
        backgroundInset.height = sh;
        GUITextureBackgroundImage.pixelInset = backgroundInset;

        TextureHeaderUpgradesImage = (Texture2D)Resources.Load("Upgrades", typeof(Texture2D));

        TextureInfo = (Texture2D)Resources.Load("OptionsImage", typeof(Texture2D));
        TextureMoney = (Texture2D)Resources.Load("TextureMoney", typeof(Texture2D));

        TextureLoadingScreen = (Texture2D)Resources.Load("Loading2", typeof(Texture2D));

        // Digits must be added from 0 to 9 so that a digit's value equals its list index.
        ListOfNumberTextures.Add((Texture2D)Resources.Load("Numbers/0", typeof(Texture2D)));
        ListOfNumberTextures.Add((Texture2D)Resources.Load("Numbers/1", typeof(Texture2D)));
        ListOfNumberTextures.Add((Texture2D)Resources.Load("Numbers/2", typeof(Texture2D)));
        ListOfNumberTextures.Add((Texture2D)Resources.Load("Numbers/3", typeof(Texture2D)));
        ListOfNumberTextures.Add((Texture2D)Resources.Load("Numbers/4", typeof(Texture2D)));
        ListOfNumberTextures.Add((Texture2D)Resources.Load("Numbers/5", typeof(Texture2D)));
        ListOfNumberTextures.Add((Texture2D)Resources.Load("Numbers/6", typeof(Texture2D)));
        ListOfNumberTextures.Add((Texture2D)Resources.Load("Numbers/7", typeof(Texture2D)));
        ListOfNumberTextures.Add((Texture2D)Resources.Load("Numbers/8", typeof(Texture2D)));
        ListOfNumberTextures.Add((Texture2D)Resources.Load("Numbers/9", typeof(Texture2D)));

        // Level textures are added 0 to 4 in order, because the current upgrade level is used as
        // the list index.
        ListOfAccelerationTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeAcceleration0", typeof(Texture2D)));
        ListOfAccelerationTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeAcceleration1", typeof(Texture2D)));
        ListOfAccelerationTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeAcceleration2", typeof(Texture2D)));
        ListOfAccelerationTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeAcceleration3", typeof(Texture2D)));
        ListOfAccelerationTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeAcceleration4", typeof(Texture2D)));

        ListOfBoostDurationTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeBoostDuration0", typeof(Texture2D)));
        ListOfBoostDurationTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeBoostDuration1", typeof(Texture2D)));
        ListOfBoostDurationTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeBoostDuration2", typeof(Texture2D)));
        ListOfBoostDurationTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeBoostDuration3", typeof(Texture2D)));
        ListOfBoostDurationTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeBoostDuration4", typeof(Texture2D)));

        ListOfHandlingTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeHandling0", typeof(Texture2D)));
        ListOfHandlingTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeHandling1", typeof(Texture2D)));
        ListOfHandlingTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeHandling2", typeof(Texture2D)));
        ListOfHandlingTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeHandling3", typeof(Texture2D)));
        ListOfHandlingTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeHandling4", typeof(Texture2D)));

        ListOfHighSpeedTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeHighSpeed0", typeof(Texture2D)));
        ListOfHighSpeedTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeHighSpeed1", typeof(Texture2D)));
        ListOfHighSpeedTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeHighSpeed2", typeof(Texture2D)));
        ListOfHighSpeedTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeHighSpeed3", typeof(Texture2D)));
        ListOfHighSpeedTextures.Add((Texture2D)Resources.Load("TexturesUpgrades/UpgradeHighSpeed4", typeof(Texture2D)));

        // This order matches InfoTextureIndex: 0 is empty, 1 is all upgrades bought and 2 is not
        // enough money.
        ListOfInfoTextures.Add((Texture2D)Resources.Load("InfoEmpty", typeof(Texture2D)));
        ListOfInfoTextures.Add((Texture2D)Resources.Load("InfoAllUpgradesAlready", typeof(Texture2D)));
        ListOfInfoTextures.Add((Texture2D)Resources.Load("InfoNotEnoughMoney", typeof(Texture2D)));
    }
}
