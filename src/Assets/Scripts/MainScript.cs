using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MainScript : MonoBehaviour
{
	// Variables
		// Common values
		float sw;
		float sh;
	
		public Texture TextureBackgroundImage; 
		public Texture TextureCarImage;
		public Texture TextureGameNameImage;
		public Texture TextureAdHeaderImage;
		public Texture TextureLoadingScreen;

		public GUIStyle StyleButtonPlay;
		public GUIStyle StyleButtonRate;
		public GUIStyle StyleButtonCredits;
		public GUIStyle StyleButtonQuit;
		public GUIStyle StyleButtonEmpty;

		public AudioSource ClickSoundAudioSource;
	
		private bool CreditsButtonIsPressed;
		private Rect CreditsWindowRect;
		public GUISkin SkinCreditsWindow;
		private float FontSizeBase;

		public JukeboxScript Jukebox;
	
		private bool IsPressedOnce;

		private bool TextureLoadingScreenOn;

		private bool ShowMyAd;
		public bool CalledJiggleMyGameAd;
		private float rotationAngle = 0;

		public List<Texture> ListOfMyGameAdImages = new List<Texture>();
		public List<string> ListOfMyGameAddresses = new List<string>();
		public bool CalledGetMyGameAdIndex;
		public bool CalledGetMyGameAdIndexFirstTime;
		public int MyGameAdIndex;
		public int myAdChangingFrequency = 4;

		public static bool BannerInitAndCreated;		
		public static string IdBanner = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		public static bool InterstitialRequested;
		public static string IdInterstitial = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
		public static int InterstitialPoppingFrequency = 1;
		public static int InterstitialCounter;
		public static bool InterstitialShownInSelectRaceType;

		// EU privacy
		public bool drawCookieWindow = false;
		private bool CookieOkButtonIsPressed;
		private bool CookieDetailsButtonIsPressed;
		private Rect CookieWindowRect;
		public GUISkin SkinCookieWindow;
		public GUISkin SkinCookieWindowDetailsButton;
		public GUISkin SkinCookieWindowOkButton;
	
	
	// Methods
		// Draw menu
		public void OnGUI()
		{
		
			// To get score size on differend resolution
			sw = Screen.width;
			// Re-read on every pass so the layout follows resolution and orientation changes.
			sh = Screen.height;
	
			// Background
			GUI.DrawTexture(new Rect(0, 0, sw, sh), TextureBackgroundImage);
			// Game name and image
			GUI.DrawTexture(new Rect(sw*0.16f, sh*-0.04f, sw*0.55f, sh*0.45f), TextureGameNameImage);
			GUI.DrawTexture(new Rect(sw*0.49f, sh*0.16f, sw*0.45f, sh*0.70f), TextureCarImage);
		
			// Button values
			float ButtonWidth = 0.18f;
			float ButtonHeight = 0.15f;

			// Play (score lap)
			if (GUI.Button(new Rect(sw*0.28f, sh*0.35f, sw*ButtonWidth, sh*ButtonHeight), string.Empty, StyleButtonPlay))
			{
				// Play button sound
				if (PlayerPrefs.GetInt("SFX", 1) != 0)
				{
					// Skipping when the clip is already playing keeps quick repeated clicks from
					// restarting it.
					if (!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
				}
			
				// Show loading screen
				TextureLoadingScreenOn = true;
			
				Application.LoadLevel("SelectRaceType");
			}
			// Credits
			if (GUI.Button(new Rect(sw*0.28f, sh*0.48f, sw*ButtonWidth, sh*ButtonHeight), string.Empty, StyleButtonCredits))
			{
				// Play button sound
				if (PlayerPrefs.GetInt("SFX", 1) != 0)
				{
					if (!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
				}
				
				CreditsButtonIsPressed = true;
			}	
			// Quit
			if (GUI.Button(new Rect(sw*0.28f, sh*0.6f, sw*ButtonWidth, sh*ButtonHeight), string.Empty, StyleButtonQuit))
			{
				// Play button sound
				if (PlayerPrefs.GetInt("SFX", 1) != 0)
				{
					if (!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
				}
			
				Application.Quit();
			}
					
			if (CreditsButtonIsPressed == true)
			{
				// The window is rebuilt each frame. On an 800x480 screen the rect is (232, 96,
				// 320, 278.4), slightly left of centre because the offset is 0.21 and the width
				// 0.4.
				CreditsWindowRect = new Rect(sw/2 - sw*0.21f, sh/2 - sh*0.3f, sw*0.4f, sh*0.58f);
				// Window id 0. The cookie bar uses id 1, and the two ids must stay different.
				CreditsWindowRect = GUI.Window(0, CreditsWindowRect, windowID => DrawCreditsWindow(), string.Empty, SkinCreditsWindow.window);
			}
			
			if (TextureLoadingScreenOn == true)
			{
				// A lower GUI.depth draws above GUI from scripts with a higher depth.
				GUI.depth = -10;
				GUI.Box(new Rect((Screen.width - TextureLoadingScreen.width) / 2, (Screen.height - TextureLoadingScreen.height) / 2, TextureLoadingScreen.width, TextureLoadingScreen.height), TextureLoadingScreen);
			}
		
			// Clears the flag once no load is in progress, so the box only appears while a level
			// is loading.
			if (!Application.isLoadingLevel) TextureLoadingScreenOn = false;
			
			if (drawCookieWindow == true)
			{
				CookieWindowRect = new Rect(0, 0, sw, sh*0.05f);
				// Full-width bar over the top 5% of the screen.
				CookieWindowRect = GUI.Window(1, CookieWindowRect, windowID => DrawCookieWindow(), string.Empty, SkinCookieWindow.window);
			}
			
			// The window buttons only raise flags. They are consumed and reset here so each press
			// acts once.
			if (CookieOkButtonIsPressed == true)
			{
				drawCookieWindow = false;
				// A stored 1 makes showCookieDialog return false on later launches.
				PlayerPrefs.SetInt("CookiesAccepted", 1);
				CookieOkButtonIsPressed = false;
			}
			
			if (CookieDetailsButtonIsPressed == true)
			{
				// The details button leaves the bar open, so the user still has to press OK.
				drawCookieWindow = true;
				Application.OpenURL("http://www.google.com/intl/en/policies/privacy/partners/");
				CookieDetailsButtonIsPressed = false;
			}
			
			if (ShowMyAd)
			{
			float ImageXRelative = (sw*0.10f);
			float ImageYRelative = (sh*0.48f);
			float ButtonWidthRelative = (sw*0.12f);
			float ButtonHeightRelative = (sh*0.21f);

				// My add image header
				GUI.DrawTexture(new Rect(ImageXRelative-(sw*0.02f), ImageYRelative-(sh*0.13f), (sw*0.16f), (sh*0.14f)), TextureAdHeaderImage);
	
				// Using coroutine to change MyGameAdIndex value
				if (CalledGetMyGameAdIndex == false) StartCoroutine(GetMyGameAdIndex());
				
				// Buttons action
				if (GUI.Button(new Rect(ImageXRelative, ImageYRelative, ButtonWidthRelative, ButtonHeightRelative), string.Empty, StyleButtonEmpty)) Application.OpenURL(ListOfMyGameAddresses[MyGameAdIndex]);
				
				// CenterofImage
				Vector2 CenterOfImage = new Vector2(ImageXRelative+(ButtonWidthRelative/2), ImageYRelative+(ButtonHeightRelative/2));
				
				// Using coroutine to jiggle
				if (CalledJiggleMyGameAd == false) StartCoroutine(JiggleMyGameAd());

				// RotateAroundPivot changes GUI.matrix for everything drawn after it in this pass.
				// That is why the ad image is drawn last.
				GUIUtility.RotateAroundPivot(rotationAngle, CenterOfImage);
				
				// My add image
				GUI.DrawTexture(new Rect(ImageXRelative, ImageYRelative, ButtonWidthRelative, ButtonHeightRelative), ListOfMyGameAdImages[MyGameAdIndex], ScaleMode.ScaleToFit, true, 0);
			}
		}
		
		// My game ad coroutine
		public IEnumerator GetMyGameAdIndex()
		{
		
			CalledGetMyGameAdIndex = true;
		
			if (CalledGetMyGameAdIndexFirstTime == false)
			{	
				CalledGetMyGameAdIndexFirstTime = true;
				
				MyGameAdIndex = UnityEngine.Random.Range(0,ListOfMyGameAdImages.Count);
			}
			else
			{
			MyGameAdIndex ++;
			if (MyGameAdIndex > ListOfMyGameAdImages.Count-1) MyGameAdIndex = 0;
			}

			// The int is converted to float seconds, so 4 waits 4 s before the next ad may be
			// chosen.
			yield return new WaitForSeconds(myAdChangingFrequency);
			CalledGetMyGameAdIndex = false;
		}
		
		// My game ad jiggle coroutine
		public IEnumerator JiggleMyGameAd()
		{
		float RotationValue = 1.5f;
		float YieldTime = 0.15f;
		
			CalledJiggleMyGameAd = true;
			
			rotationAngle = 0;
			
			yield return new WaitForSeconds(YieldTime * 5);
			rotationAngle = RotationValue;

			yield return new WaitForSeconds(YieldTime);
			rotationAngle = -RotationValue;
			
			yield return new WaitForSeconds(YieldTime);
			rotationAngle = RotationValue;
			
			yield return new WaitForSeconds(YieldTime);
			rotationAngle = -RotationValue;
			
			yield return new WaitForSeconds(YieldTime);
			rotationAngle = RotationValue;
			
			
			CalledJiggleMyGameAd = false;
		}
		
		// Credits window draw
		public void DrawCreditsWindow()
		{
			float ScreenWidth = 800;
			float ScreenWidthRelative =  Screen.width/ScreenWidth;
		
			// Credits label
			SkinCreditsWindow.label.alignment = TextAnchor.UpperCenter;
			// The shared skin style is modified in place every frame, so these values apply
			// wherever this skin's label style is used.
			SkinCreditsWindow.label.padding.top = (int)(CreditsWindowRect.width*0.03f);
			SkinCreditsWindow.label.padding.left = (int)(CreditsWindowRect.width*0.10f);
			SkinCreditsWindow.label.padding.right = (int)(CreditsWindowRect.width*0.12f);
			
			SkinCreditsWindow.label.fontSize = (int)(FontSizeBase*ScreenWidthRelative);
	
			string tekstimme = "Programming and design:\n" + 
								"Telnevo\n\n" + 
								"Music:\n" +
								"Sample Artist"
								;
		
			GUI.Label(new Rect(0, (CreditsWindowRect.height*0.08f), CreditsWindowRect.width, CreditsWindowRect.height), tekstimme, SkinCreditsWindow.label);
			
			// OK
			if (GUI.Button(new Rect(CreditsWindowRect.width*0.50f - (CreditsWindowRect.width*0.25f)/2, (CreditsWindowRect.height*0.70f), (CreditsWindowRect.width*0.23f), (CreditsWindowRect.height*0.28f)), string.Empty, SkinCreditsWindow.button))
			{
			// Button sound
			if (PlayerPrefs.GetInt("SFX", 1) != 0)
			{
				if (!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
			}
		
			// Close credits menu
			CreditsButtonIsPressed = false;
			}		
		}
		
		// Cookie window draw
		public void DrawCookieWindow()
		{
			float ScreenWidth = 800;
			float ScreenWidthRelative =  Screen.width/ScreenWidth;
		
			// 	label
			SkinCookieWindow.label.alignment = TextAnchor.MiddleLeft;
			SkinCookieWindow.label.padding.top = (int)(CookieWindowRect.width*0.00f);
			SkinCookieWindow.label.padding.left = (int)(CookieWindowRect.width*0.01f);
			// The 25% right padding keeps the text clear of the buttons at 83% and 91.5% of the
			// bar width.
			SkinCookieWindow.label.padding.right = (int)(CookieWindowRect.width*0.25f);
			
			SkinCookieWindow.label.fontSize = (int)(20*ScreenWidthRelative*0.9f);
	
			string tekstimme = "This app use device identifiers to personalise content and ads.";
		
			GUI.Label(new Rect(0, 0, CookieWindowRect.width, CookieWindowRect.height), tekstimme, SkinCookieWindow.label);
			
			// OK
			if (GUI.Button(new Rect(CookieWindowRect.width*0.915f, CookieWindowRect.height*0, (CookieWindowRect.width*0.08f), (CookieWindowRect.height*1f)), string.Empty, SkinCookieWindowOkButton.button))
			{
			CookieOkButtonIsPressed = true;
			}		
			
			// Cookie details
			if (GUI.Button(new Rect(CookieWindowRect.width*0.83f, CookieWindowRect.height*0, (CookieWindowRect.width*0.08f), (CookieWindowRect.height*1f)), string.Empty, SkinCookieWindowDetailsButton.button))
			{
			CookieDetailsButtonIsPressed = true;
			}			
		}
		
		/// <summary>
		/// Returns true when consent is not stored and the device appears to be in one of the
		/// listed countries. The checks run in order: SIM country, then network country (non-CDMA
		/// only), then time zone id. It also returns true if any check threw.
		/// </summary>
		public bool showCookieDialog(){
			// Check if user has already run the cookie dialog
			if (PlayerPrefs.GetInt("CookiesAccepted", 0) == 0){ // User hasn't accepted cookies yet

                        // Check for the users country using telephone service.
						// The method doesnt't require extra permissions. But it may fail sometimes.
						
						//Country ISO codes
						List<string> CookieCountriesISO = new List<string>{ 
							"AT", //Austria
							"BE", //Belgium
							"BG", //Bulgaria
							"HR", //Croatia
							"CY", //Cyprus
							"CZ", //Czech Republic
							"DK", //Denmark
							"EE", //Estonia
							"FI", //Finland
							"FR", "GF", "PF", "TF", //France
							"DE", //Germany
							"GR", //Greece
							"HU", //Hungary
							"IE", //Ireland
							"IT", //Italy
							"LV", //Latvia
							"LT", //Lithuania
							"LU", //Luxembourg
							"MT", //Malta
							"NL", //Netherlands
							"PL", //Poland
							"PT", //Portugal
							"RO", //Romania
							"SK", //Slovakia
							"SI", //Slovenia
							"ES", //Spain
							"SE", //Sweden
							"ES", //Spain to be sure
							"GB" //Great Britain
							};
						
						bool exception = false;	
						
                       AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                       AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                       AndroidJavaClass contextClass = new AndroidJavaClass("android.content.Context");
                       string Context_TELEPHONY_SERVICE = contextClass.GetStatic<string>("TELEPHONY_SERVICE");

                       AndroidJavaObject telephonyManager = currentActivity.Call<AndroidJavaObject>("getSystemService", Context_TELEPHONY_SERVICE);
					   
					   try
					   {
                       var simCountry = telephonyManager.Call<string>("getSimCountryIso");
					   // Only two-letter codes are compared. They are upper-cased because the list
					   // is upper case.
					   if (simCountry != null && simCountry.Length == 2)
					   { // SIM country ISO is available
						   simCountry = simCountry.ToUpper();
						   for(int i = 0; i < CookieCountriesISO.Count; i++)
						   {
							   if(CookieCountriesISO[i].Equals(simCountry))
								   {
									return true; //SIM country MATCH!
								   }
						   }
					   }
					   }
					   catch (Exception e){
                            exception = true;
					   }
					   
                       try
					   {
                       var phoneType = telephonyManager.Call<int>("getPhoneType");
                       var phoneTypeCDMA = telephonyManager.GetStatic<int>("PHONE_TYPE_CDMA");
					   if(phoneType != phoneTypeCDMA)
                       { // Device is not using CDMA network (is GSM) so ISO code is reliable
                       var networkCountry = telephonyManager.Call<string>("getNetworkCountryIso");
							if (networkCountry != null && networkCountry.Length == 2){ // Network country ISO is available
								networkCountry = networkCountry.ToUpper();
								for(int i = 0; i < CookieCountriesISO.Count; i++){
									if(CookieCountriesISO[i].Equals(networkCountry)== true)
									{
									return true; //NETWORK country MATCH!
									}
								}
							}
						}
					   }
					   catch (Exception e){
						exception = true;
						}
						
			AndroidJavaClass timeZoneClass = new AndroidJavaClass("java.util.TimeZone");
			AndroidJavaObject timeZone = timeZoneClass.CallStatic<AndroidJavaObject>("getDefault");
			string timeZoneId = timeZone.Call<string>("getID");	
			// Lower-cased so ids like "Europe/..." match the lower-case substrings below. An id
			// shorter than 10 characters counts as a failed check.
			timeZoneId = timeZoneId.ToLower();
				// Calcualtion of the time zone is not user locale specific
				// Set time zone specific to the EU (see .csv of tz: euro and europe region)

					try{	
						if (timeZoneId.Length < 10)
						{
							exception = true; // Invalid time zone id has been given if this has happened
						}
						else if (timeZoneId.Contains("euro") == true)
						{
							return true; // Device current time zone has "euro" in its id. Device in EU detected!
						}
					}
					catch (Exception e){
						exception = true;
					}
					
					try{		
						if (timeZoneId.Length < 10)
						{
							exception = true; // Invalid time zone id has been given if this has happened
						}
						else if (timeZoneId.Contains("europe") == true)
						{
							return true; // Device current time zone has "europe" in its id. Device in EU detected!
						}
					}
					catch (Exception e){
						exception = true;
					}
					
					if(exception == true){
						return true; //Country could not be determined, show the dialog to be safe.
						}
						
						//not EU user
						return false;
    }
			
				else{
				return false; // User has already accepted cookies
				}
		}
		
		// Called before start
		public void Awake()
		{
		
		
			// Decide whether to draw cookie window and/or ads
			if (showCookieDialog() == true) drawCookieWindow = true;
			// Forced on, so the banner and the cross-promotion ad are always set up.
			ShowMyAd = true;
		
			if (ShowMyAd)
			{
			// Banner and interstitial implementation through AddMobAndroid plugin
			// Prod 2 banner
			AdMobAndroid.createBanner(IdBanner, AdMobAndroidAd.BANNER, AdMobAdPlacement.CENTER_X_Y_TOP);
			AdMobAndroid.hideBanner(false);
			
				// Request interstitial absolutely once at beginning. Are cached until needed by automatic "Show"
				if (InterstitialRequested == false)
				{
					// A static flag survives scene loads, so returning to the menu does not
					// request another interstitial.
					InterstitialRequested = true;
					AdMobAndroid.requestInterstital(IdInterstitial);
				}
			}
			
			// Their Google Play addresses
			ListOfMyGameAddresses.Add("market://details?id=com.telnevo.wheeliechallenge");
			ListOfMyGameAddresses.Add("market://details?id=com.telnevo.rallycross");
			ListOfMyGameAddresses.Add("market://details?id=com.telnevo.racingrc");
		
			// Values
			FontSizeBase = 20;
	
			// Load it in build, if not fount on the start-up scene, move this on the start-up scene from MainScript
			Jukebox = (JukeboxScript)GameObject.Find("Jukebox").GetComponent(typeof(JukeboxScript));
			
			// Music start
			if (PlayerPrefs.GetInt("MusicOn", 1) != 0)
			{
				// Call Jukebox
				JukeboxScript.instance.Play();
			
				if (JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying)
				{
				float BackgroundMusicVolume = JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume;
				float MaxBackgroundMusicVolume = JukeboxScript.instance.MaxBackgroundMusicVolume;

					// In case of level loading from Rally Cross etc. this sometimes doesn't work. Don't work will crudely fix this!
					if (BackgroundMusicVolume < MaxBackgroundMusicVolume) StartCoroutine(JukeboxScript.instance.FadeMenuBackgroundMusicIn());
				}
			}
		}
}
