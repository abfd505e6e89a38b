/*
 * Runs a career car-selection menu. Awake loads the saved money, the chosen car and a lock flag
 * per car from PlayerPrefs, starts or fades in the shared menu music, and activates the saved car
 * object. OnGUI then redraws every frame with rects scaled to the current screen size. The arrow
 * buttons cycle through ArrayOfCars and save the new choice; the Continue, Upgrade and Buy buttons
 * check the lock flag of ChosenCarIndex and either load another scene or set InfoTextureIndex to
 * pick a message texture. A successful purchase clears the flag, deducts the price and rebuilds
 * the money digits, which must stay in step with Money.
 */
using UnityEngine;
using System.Collections.Generic;

public class CareerScript : MonoBehaviour
{
	private float sw, sh; // Used to hold pixel resolution of the device in real time.
	
	public GUITexture GUITextureBackgroundImage;
	
	public Texture TextureHeaderCareerImage;
	
	public GUIStyle StyleButtonLeftArrow;
	public GUIStyle StyleButtonRightArrow;
	public GUIStyle StyleButtonSelectTrack;
	public GUIStyle StyleButtonContinue;
	public GUIStyle StyleButtonBack;
	
	public GUIStyle StyleButtonBuy;
	public GUIStyle StyleButtonUpgradeCar;
	
	public Texture CareerInfoBoardTexture;
	
	public AudioSource ClickSoundAudioSource;
	
	/// <summary>
	/// One flag per car, indexed like ArrayOfCars: 0 unlocked, 1 locked. The flag is also used
	/// directly as an index into ListOfLockTextures, so that list needs an entry for each flag
	/// value.
	/// </summary>
	public int[] ArrayOfInfoAboutCarLocked;
	public List<Texture2D> ListOfLockTextures = new List<Texture2D>();
	
	public Texture TextureMoney;
	public int Money;
	public List<Texture2D> ListOfNumberTextures = new List<Texture2D>();
	public int NumberOfDigitsInMoneyNow;
	/// <summary>
	/// Decimal digits of Money, most significant first; each value indexes ListOfNumberTextures, so
	/// that list needs an entry for every digit that can appear.
	/// </summary>
	public int[] ArrayOfDigitsInMoneyNow;
	
	public List<Texture2D> ListOfCarPriceTextures = new List<Texture2D>();
	/// <summary>
	/// Filled in Awake and indexed by ChosenCarIndex, in parallel with ListOfCarPriceTextures.
	/// </summary>
	public int[] ArrayOfCarPrices;
	
	public List<Texture2D> ListOfInfoTextures = new List<Texture2D>();
	/// <summary>
	/// Picks the message texture: the arrows set 0, a failed buy for lack of money sets 1, Continue
	/// or Upgrade on a locked car sets 2, Buy on an unlocked car sets 3, and a completed purchase
	/// sets 4.
	/// </summary>
	public int InfoTextureIndex;
	
	private bool LoadingScreenOn = false;
	public Texture TextureLoadingScreen;
	
	public GameObject[] ArrayOfCars;
	public int ChosenCarIndex;
	
	public void OnGUI()
	{
		sw = Screen.width;
		sh = Screen.height;
		
		GUITextureBackgroundImage.pixelInset = new Rect(GUITextureBackgroundImage.pixelInset.x,GUITextureBackgroundImage.pixelInset.y,sw,sh);
		
		GUI.DrawTexture(new Rect(sw*0.325f,sh*0,sw*0.36f,sh*0.17f), TextureHeaderCareerImage);
		
		GUI.DrawTexture(new Rect(sw*0.70f,sh*0.11f,sw*0.32f,sh*0.07f), TextureMoney);
		// Each digit is drawn 0.014 of the screen width right of the previous one, starting at
		// 0.80; the float counter is cast back to int to index the digit array.
		for(float i = 0; i < NumberOfDigitsInMoneyNow; i++)
			GUI.DrawTexture(new Rect(sw*(0.80f+i*0.014f),sh*0.115f,sw*0.03f,sh*0.06f), ListOfNumberTextures[ArrayOfDigitsInMoneyNow[(int)i]]);
		
		GUI.DrawTexture(new Rect(sw*0.06f,sh*0.15f,sw*0.3f,sh*0.5f), CareerInfoBoardTexture);		
		
		GUI.DrawTexture(new Rect(sw*0.385f,sh*0.7f,sw*0.32f,sh*0.07f), ListOfCarPriceTextures[ChosenCarIndex]);
		GUI.DrawTexture(new Rect(sw*0.391f,sh*0.6f,sw*0.7f,sh*0.07f), ListOfInfoTextures[InfoTextureIndex]);
		
		// Big buttons on CAREER's menu ---------------------------------------			
		float bigButtonWidth = 0.25f;
		float bigButtonHeight = 0.16f;
		// The lock icon for the shown car, chosen by that car's lock flag.
		GUI.DrawTexture(new Rect(sw*0.615f,sh*0.2f,sw*0.05f,sh*0.085f), ListOfLockTextures[ArrayOfInfoAboutCarLocked[ChosenCarIndex]]);
		
		if(GUI.Button(new Rect(sw*0.05f,sh*0.53f,sw*bigButtonWidth,sh*bigButtonHeight), "", StyleButtonContinue))
		{
			// Sound.
			if(PlayerPrefs.GetInt("SFX",1) != 0){
				if(!ClickSoundAudioSource.isPlaying)
					ClickSoundAudioSource.Play();
			}
			
			// A locked car only changes the message; otherwise the flag read by the loading-screen
			// block at the end of OnGUI is set before the scene load is requested.
			if(ArrayOfInfoAboutCarLocked[ChosenCarIndex] == 1){
				InfoTextureIndex = 2;
			} else {
				LoadingScreenOn = true;
				Application.LoadLevel("SelectCareerLevel");
			}
		}
		
		if(GUI.Button(new Rect(sw*0.05f,sh*0.66f,sw*bigButtonWidth,sh*bigButtonHeight), "", StyleButtonBack))
		{
			// Sound.
			if(PlayerPrefs.GetInt("SFX",1) != 0){
				if(!ClickSoundAudioSource.isPlaying)
					ClickSoundAudioSource.Play();
			}
			Application.LoadLevel("SelectRaceType");
		}
		
		float arrowButtonWidth = 0.14f;
		float arrowButtonHeight = 0.16f;
		if(GUI.Button(new Rect(sw*0.35f,sh*0.36f,sw*arrowButtonWidth,sh*arrowButtonHeight), "", StyleButtonLeftArrow))
		{
			// Sound.
			if(PlayerPrefs.GetInt("SFX",1) != 0){
				if(!ClickSoundAudioSource.isPlaying)
					ClickSoundAudioSource.Play();
			}
			InfoTextureIndex = 0;
		
			ShowNextCarObjectOnTheLeft();
		}
		
		if(GUI.Button(new Rect(sw*0.80f,sh*0.36f,sw*arrowButtonWidth,sh*arrowButtonHeight), "", StyleButtonRightArrow))
		{
			// Sound.
			if(PlayerPrefs.GetInt("SFX",1) != 0){
				if(!ClickSoundAudioSource.isPlaying)
					ClickSoundAudioSource.Play();
			}
			InfoTextureIndex = 0;
			
			ShowNextCarObjectOnTheRight();
		}
		
		if(GUI.Button(new Rect(sw*0.63f,sh*0.66f,sw*0.17f,sh*0.15f), "", StyleButtonUpgradeCar))
		{
			// Sound.
			if(PlayerPrefs.GetInt("SFX",1) != 0){
				if(!ClickSoundAudioSource.isPlaying)
					ClickSoundAudioSource.Play();
			}
				
				// Only flags 0 and 1 are handled; any other value leaves everything unchanged.
				if(ArrayOfInfoAboutCarLocked[ChosenCarIndex] == 1){
					InfoTextureIndex = 2;
				} else if(ArrayOfInfoAboutCarLocked[ChosenCarIndex] == 0){
					Application.LoadLevel("Upgrades");
				}
		}
		
		if(GUI.Button(new Rect(sw*0.80f,sh*0.66f,sw*0.16f,sh*0.15f), "", StyleButtonBuy))
		{
			// Sound.
			if(PlayerPrefs.GetInt("SFX",1) != 0){
				if(!ClickSoundAudioSource.isPlaying)
					ClickSoundAudioSource.Play();
			}
			
			// 0 - Unlocked; 1 - Locked
			if(ArrayOfInfoAboutCarLocked[ChosenCarIndex] == 0){
				InfoTextureIndex = 3;
			} else if(ArrayOfInfoAboutCarLocked[ChosenCarIndex] == 1 && Money < ArrayOfCarPrices[ChosenCarIndex]){
				InfoTextureIndex = 1;
			} else if(ArrayOfInfoAboutCarLocked[ChosenCarIndex] == 1 && Money >= ArrayOfCarPrices[ChosenCarIndex]){
				// Example: with 10000 saved and car 1 at 8900, the flag becomes 0 both in memory
				// and under the key "Car1Locked", and 1100 is saved as the new money.
				ArrayOfInfoAboutCarLocked[ChosenCarIndex] = 0;
				PlayerPrefs.SetInt("Car"+ChosenCarIndex+"Locked",0);

				// The price is taken off the saved "Money" value rather than the Money field, and
				// the result is written back to both.
				var PlayerMoney = PlayerPrefs.GetInt("Money",0);
				PlayerMoney = PlayerMoney - ArrayOfCarPrices[ChosenCarIndex];
				Money = PlayerMoney;
				PlayerPrefs.SetInt("Money",Money);
				NumberOfDigitsInMoneyNow = PlayerMoney.ToString().Length;
				ArrayOfDigitsInMoneyNow = new int[NumberOfDigitsInMoneyNow];
				// Digits are peeled from the right with %10 and /10, filling the array from its
				// last slot back; 1100 gives length 4 and [1,1,0,0].
				for(int i = NumberOfDigitsInMoneyNow-1; i >= 0; i--) {
					ArrayOfDigitsInMoneyNow[i] = PlayerMoney%10;
					PlayerMoney = PlayerMoney/10;
				}
				InfoTextureIndex = 4;
			}
		}
		
		// Loading screen -----------------------
		if(LoadingScreenOn){
			// A negative depth draws the loading box above other OnGUI layers.
			GUI.depth = -10;
			GUI.Box(new Rect((Screen.width - TextureLoadingScreen.width)/2, (Screen.height - TextureLoadingScreen.height)/2, TextureLoadingScreen.width, TextureLoadingScreen.height), TextureLoadingScreen);		
		}
		// The flag is cleared on any pass where no level is loading.
		if(!Application.isLoadingLevel) LoadingScreenOn = false;
	}
	
	/// <summary>
	/// Runs before the first OnGUI, so the arrays that OnGUI indexes are filled here.
	/// </summary>
	public void Awake()
	{
		sw = Screen.width;
		sh = Screen.height;
		
		// Music
		if(PlayerPrefs.GetInt("MusicOn",1) != 0){ // 0 == false (Off), 1 == true (On)
			// Music is only touched when the persistent jukebox exists. If it is playing below the
			// maximum volume it fades in from its current volume; if it is stopped it restarts at
			// volume 0 and fades in.
			if(JukeboxScript.instance != null){
				if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying == true){
					var maxBackgroundMusicVolume = JukeboxScript.instance.MaxBackgroundMusicVolume;
					if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume < maxBackgroundMusicVolume){
						StartCoroutine(JukeboxScript.instance.FadeMenuBackgroundMusicIn());
					}
				}
				if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying == false){
					JukeboxScript.instance.Play();
					JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume = 0;
					StartCoroutine(JukeboxScript.instance.FadeMenuBackgroundMusicIn());
				}
			}
		}
	
		GUITextureBackgroundImage.pixelInset = new Rect(GUITextureBackgroundImage.pixelInset.x,GUITextureBackgroundImage.pixelInset.y,sw,sh);

		// These four prices replace any array set in the inspector.
		ArrayOfCarPrices = new int[4];
		ArrayOfCarPrices[0] = 7200;
		ArrayOfCarPrices[1] = 8900;
		ArrayOfCarPrices[2] = 10300;
		ArrayOfCarPrices[3] = 11700;
		
		// The arrow methods locate the shown car as the first active object in ArrayOfCars,
		// starting from the car activated here.
		ChosenCarIndex = PlayerPrefs.GetInt("ChosenCar", 0);
		ArrayOfCars[ChosenCarIndex].SetActive(true);
		
		// The FIRST CAR is always unlocked.
		PlayerPrefs.SetInt("Car0Locked",0);
		
		// Flags are read after car 0 is forced to 0, so car 0 always reads unlocked; any car with
		// no saved key defaults to 1 (locked).
		ArrayOfInfoAboutCarLocked = new int[ArrayOfCars.Length];
		for(var i=0; i < ArrayOfCars.Length; i++){
			ArrayOfInfoAboutCarLocked[i] = PlayerPrefs.GetInt("Car"+i+"Locked",1);
		}
		
		// Same digit split as after a purchase: 7200 has length 4 and gives [7,2,0,0], while 0
		// gives the string "0" and [0].
		var PlayerMoney = PlayerPrefs.GetInt("Money",0);
		Money = PlayerMoney;
		NumberOfDigitsInMoneyNow = PlayerMoney.ToString().Length;
		ArrayOfDigitsInMoneyNow = new int[NumberOfDigitsInMoneyNow];
		for(int i = NumberOfDigitsInMoneyNow-1; i >= 0; i--) {
			ArrayOfDigitsInMoneyNow[i] = PlayerMoney%10;
			PlayerMoney = PlayerMoney/10;
		}
	}
	
	/// <summary>
	/// Hides the first active car and shows the one before it, wrapping index 0 to the last, then
	/// saves the index to "ChosenCar" and ChosenCarIndex. With 4 cars, 0 goes to 3 and 2 goes to 1;
	/// if no car is active the index stays 0 and also wraps to 3.
	/// </summary>
	public void ShowNextCarObjectOnTheLeft()
	{
		var indexCurrentlyShown = 0;
		
		// Get index of current active car object
		for(var i=0; i < ArrayOfCars.Length; i++)
		{
			if(ArrayOfCars[i].activeInHierarchy == true)
			{
				indexCurrentlyShown = i;
				ArrayOfCars[indexCurrentlyShown].SetActive(false);
				break;
			}
		}
		
		// Decrement the index of the car object in order to show up the next car object
		// from the left side of the hierarchy list of cars
		if(indexCurrentlyShown == 0) 
		{
			indexCurrentlyShown = ArrayOfCars.Length-1;
			ArrayOfCars[indexCurrentlyShown].SetActive(true);
		}
		else
		{
			indexCurrentlyShown--;
			ArrayOfCars[indexCurrentlyShown].SetActive(true);
		}
		
		PlayerPrefs.SetInt("ChosenCar", indexCurrentlyShown);
		ChosenCarIndex = indexCurrentlyShown;
	}
	
	/// <summary>
	/// Mirrors the left arrow: the last index wraps to 0, so with 4 cars 3 goes to 0 and 1 goes to
	/// 2; if no car is active the search leaves 0 and car 1 is shown.
	/// </summary>
	public void ShowNextCarObjectOnTheRight()
	{
		var indexCurrentlyShown = 0;
		
		// Get index of current active car object
		for(var i=0; i < ArrayOfCars.Length; i++)
		{
			if(ArrayOfCars[i].activeInHierarchy == true)
			{
				indexCurrentlyShown = i;
				ArrayOfCars[indexCurrentlyShown].SetActive(false);
				break;
			}
		}
		
		// Increment the index of the car object in order to show up the next car object
		// from the right side of the hierarchy list of cars
		if(indexCurrentlyShown == ArrayOfCars.Length-1) 
		{
			indexCurrentlyShown = 0;
			ArrayOfCars[indexCurrentlyShown].SetActive(true);
		}
		else
		{
			indexCurrentlyShown++;
			ArrayOfCars[indexCurrentlyShown].SetActive(true);
		}
		
		PlayerPrefs.SetInt("ChosenCar", indexCurrentlyShown);
		ChosenCarIndex = indexCurrentlyShown;
	}
}
