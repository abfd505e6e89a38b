/*
 * Track picker for single races. Awake fills every texture, sound and background reference from
 * Resources and named scene objects, reads the race mode and last chosen track from PlayerPrefs,
 * and builds one lock flag per track. OnGUI draws the info board for the race mode and the chosen
 * track's image and lock, then handles the buttons. The arrows cycle ChosenTrackIndex with
 * wraparound and save it at once. Play loads the scene named by the track index only when that
 * track's flag is 0; otherwise the info strip switches to its "not available" texture.
 */
using UnityEngine;
using System; 
using System.Collections.Generic;
 
[Serializable]
public class SelectTrackScript : MonoBehaviour
{
	// For aspect ratio calculations. URL -> www. gamedesigndeconstructed. com/aspect-ratios-of-video-games/	//
	private float sw; // ScreenWidth.
	private float sh; // ScreenHeight.
	
	public GUITexture GUITextureBackgroundImage;
	public Texture TextureHeaderSelectTrackImage;
	public GUIStyle StyleButtonLeftArrow;
	public GUIStyle StyleButtonRightArrow; 
	public GUIStyle StyleButtonBack;
	public GUIStyle StyleButtonPlay;
	
	public AudioSource ClickSoundAudioSource;
	
	/// <summary>
	/// Used directly as an index into ListOfInfoBoardTextures, whose load order Normal, TimeTrial,
	/// Elimination matches the RaceModeType values 0, 1 and 2.
	/// </summary>
	public int RaceMode;
	
	private bool LoadingScreenOn = false;
	public Texture TextureLoadingScreen;
	
	public List<Texture> ListOfTrackTextures = new List<Texture>();
	public int ChosenTrackIndex;
	
	public List<Texture> ListOfInfoBoardTextures = new List<Texture>();
	
	/// <summary>
	/// One flag per track, filled in Awake. A flag also serves as the index into
	/// ListOfLockTextures, with 0 drawing LockOff and 1 drawing LockOn.
	/// </summary>
	public List<int> ListOfInfoAboutTrackLocked = new List<int>(); 
	public List<Texture> ListOfLockTextures = new List<Texture>();
	public List<Texture> ListOfInfoTextures = new List<Texture>();
	
	public int InfoTextureIndex;
	
	public virtual void  OnGUI ()
	{
		
		sw = Screen.width;
		sh = Screen.height;
		
		Rect backgroundInset = GUITextureBackgroundImage.pixelInset;
		backgroundInset.width = sw;
		backgroundInset.height = sh;
		GUITextureBackgroundImage.pixelInset = backgroundInset;
		
		GUI.DrawTexture(new Rect(sw*0.325f, sh*0.0f, sw*0.36f, sh*0.17f), TextureHeaderSelectTrackImage);
		
		GUI.DrawTexture(new Rect(sw*0.06f, sh*0.15f, sw*0.3f, sh*0.5f), ListOfInfoBoardTextures[RaceMode]);
		GUI.DrawTexture(new Rect(sw*0.39f, sh*0.6f, sw*0.7f, sh*0.07f), ListOfInfoTextures[InfoTextureIndex]);
		
		// The chosen track's lock flag selects the lock texture directly.
		GUI.DrawTexture(new Rect(sw*0.615f, sh*0.2f, sw*0.05f, sh*0.085f), ListOfLockTextures[ListOfInfoAboutTrackLocked[ChosenTrackIndex]]);
		GUI.DrawTexture(new Rect(sw*0.55f, sh*0.31f, sw*0.18f, sh*0.28f), ListOfTrackTextures[ChosenTrackIndex]);
		
		////////  BUTTONS  ////////.
		float backWidth = 0.25f;
		float backHeight = 0.16f;
		
		float leftArrowWidth = 0.14f;
		float leftArrowHeight = 0.16f;
		
		float rightArrowWidth = 0.14f;
		float rightArrowHeight = 0.16f;
		
		if(GUI.Button(new Rect(sw*0.05f, sh*0.66f, sw*backWidth, sh*backHeight), string.Empty, StyleButtonBack))
		{
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
		
			// Back returns to the SingleRace scene without raising the loading overlay.
			Application.LoadLevel("SingleRace");
		} // End of if-statement.
		if(GUI.Button(new Rect(sw*0.35f, sh*0.36f, sw*leftArrowWidth, sh*leftArrowHeight), string.Empty, StyleButtonLeftArrow))
		{
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
			
			InfoTextureIndex = 0;
			
			ShowNextTrackObjectOnTheLeft();
		} // End of if-statement.
		if(GUI.Button(new Rect(sw*0.8f, sh*0.36f, sw*rightArrowWidth, sh*rightArrowHeight), string.Empty, StyleButtonRightArrow))
		{
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
			
			InfoTextureIndex = 0;
			
			ShowNextTrackObjectOnTheRight();	
		} // End of if-statement.
		if(GUI.Button(new Rect(sw*0.73f, sh*0.668f, sw*0.18f, sh*0.15f), string.Empty, StyleButtonPlay))
		{
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
			
			if(ListOfInfoAboutTrackLocked[ChosenTrackIndex] == 0) // 0 = false, 1 = true.
			{
				if(JukeboxScript.instance != null)
					JukeboxScript.instance.Pause();
				
				LoadingScreenOn = true;
				
				// Track scenes are named by their index, so track 3 loads scene "3".
				Application.LoadLevel(ChosenTrackIndex.ToString());
			} // End of if-statement.
			else
				InfoTextureIndex = 1;
			
		} // End of if-statement.
		
		if(LoadingScreenOn)
		{
			GUI.depth = -10;
			GUI.Box(new Rect( (Screen.width - TextureLoadingScreen.width)/2, (Screen.height - TextureLoadingScreen.height)/2, TextureLoadingScreen.width, TextureLoadingScreen.height ), TextureLoadingScreen);
		} // End of if-statement.
		
		if(Application.isLoadingLevel == false)
			LoadingScreenOn = false;
	} // End of OnGUI().
	
	public virtual void  Awake ()
	{
		
		sw = Screen.width;
		sh = Screen.height;
		
		// sw and sh must be set before this call, since it sizes the background from them. It must
		// also run before the loop below, which counts the track textures it loads.
		InitializeGUITexturesAndTextures();
		
		// Defaults apply when nothing is stored: Normal mode and track 0.
		RaceMode = PlayerPrefs.GetInt("RaceMode", RaceModeType.Normal); 
		ChosenTrackIndex = PlayerPrefs.GetInt("ChosenTrack", 0);
		
		//////  LOCKING TRACKS  //////.
		PlayerPrefs.SetInt("Track0Locked", 0);
		PlayerPrefs.SetInt("Track1Locked", 0);
		
		for(var i = 0; i < ListOfTrackTextures.Count; i++)
			ListOfInfoAboutTrackLocked.Add
			(
				PlayerPrefs.GetInt("Track" + i.ToString() + "Locked", 1)
			); // End of method call.
		
	} // End of Awake().
	
	// Show Next Track Object. //
	public virtual void  ShowNextTrackObjectOnTheLeft ()
	{
		// Stepping left from track 0 wraps to the last track.
		if(ChosenTrackIndex == 0)
			ChosenTrackIndex = ListOfTrackTextures.Count - 1; // Array[Y] = Y - 1.
		else
			ChosenTrackIndex -= 1;
		
		// Saved on every step so that Awake restores this track next time and Play's scene choice
		// matches it.
		PlayerPrefs.SetInt("ChosenTrack", ChosenTrackIndex);
	} // End of ShowNextTrackObjectOnTheLeft().
	
	public virtual void  ShowNextTrackObjectOnTheRight ()
	{
		// Stepping right from the last track wraps to track 0.
		if(ChosenTrackIndex == ListOfTrackTextures.Count - 1)
			ChosenTrackIndex = 0;
		else
			ChosenTrackIndex += 1;
		
		PlayerPrefs.SetInt("ChosenTrack", ChosenTrackIndex);
	} // End of ShowNextTrackObjectOnTheRight().
	
	/// <summary>
	/// Finds the background and camera by GameObject name, so the scene must contain objects with
	/// exactly those names. The order of each Add defines the indices that OnGUI relies on.
	/// </summary>
	public virtual void  InitializeGUITexturesAndTextures ()
	{
		////////  BACKGROUND  ////////.
		GUITextureBackgroundImage = (GUITexture)GameObject.Find("GUITextureBackgroundImage").GetComponent(typeof(GUITexture));
		GUITextureBackgroundImage.texture = (Texture2D)Resources.Load("BackgroundImage", typeof(Texture2D));
		Rect backgroundInset = GUITextureBackgroundImage.pixelInset;
		backgroundInset.width = sw;
		backgroundInset.height = sh;
		GUITextureBackgroundImage.pixelInset = backgroundInset;
		
		////////  HEADER  ////////.
		TextureHeaderSelectTrackImage = (Texture2D)Resources.Load("SelectTrack", typeof(Texture2D));
		
		////////  LOADING SCREEN  ////////.
		TextureLoadingScreen = (Texture)Resources.Load("Loading2");
		
		////////  SOUND  ////////.
		ClickSoundAudioSource = (AudioSource)GameObject.Find("Main Camera").GetComponent(typeof(AudioSource));
		ClickSoundAudioSource.clip = (AudioClip)Resources.Load("ButtonClick");
		// Sets the click volume once here; OnGUI only plays this clip.
		ClickSoundAudioSource.volume = 0.2f;
		
		////////  INFO BOARD  ////////.
		ListOfInfoBoardTextures.Add((Texture2D)Resources.Load("BoardNormal", typeof(Texture2D)));
		ListOfInfoBoardTextures.Add((Texture2D)Resources.Load("BoardTimeTrial", typeof(Texture2D)));
		ListOfInfoBoardTextures.Add((Texture2D)Resources.Load("BoardElimination", typeof(Texture2D)));
		
		////////  INFO- TEXTURES  ////////.
		ListOfInfoTextures.Add((Texture2D)Resources.Load("InfoEmpty", typeof(Texture2D)));
		ListOfInfoTextures.Add((Texture2D)Resources.Load("InfoTrackNotAvailable", typeof(Texture2D)));
		
		////////  LOCK TEXTURES  ////////.
		ListOfLockTextures.Add((Texture2D)Resources.Load("LockOff", typeof(Texture2D)));
		ListOfLockTextures.Add((Texture2D)Resources.Load("LockOn", typeof(Texture2D)));
		
		////////  TRACKS  ////////.
		ListOfTrackTextures.Add((Texture2D)Resources.Load("Track0Image", typeof(Texture2D)));
		ListOfTrackTextures.Add((Texture2D)Resources.Load("Track1Image", typeof(Texture2D)));
		ListOfTrackTextures.Add((Texture2D)Resources.Load("Track2Image", typeof(Texture2D)));
		ListOfTrackTextures.Add((Texture2D)Resources.Load("Track3Image", typeof(Texture2D)));
	} // End of InitializeGUITexturesAndTextures().
}
