/*
 * Draws the career level picker with Unity's immediate-mode GUI, rebuilding every element on each
 * OnGUI call from rectangles sized as fractions of the current screen. Awake reads the unlocked
 * progress from the CareerLevelIndex preference and starts the selection there. The arrow buttons
 * cycle ChosenCareerLevelIndex with wraparound over the career info textures. Play proceeds only
 * for a level at or below the unlocked index: it writes that level's track, race mode and goal to
 * PlayerPrefs, then loads the scene named by the track number. A loading overlay stays up while a
 * scene load is pending.
 */
using UnityEngine;
using System; 
using System.Collections.Generic;
 
[Serializable]
public class SelectCareerLevelScript : MonoBehaviour
{
	// For aspect ratio calculations. URL -> www. gamedesigndeconstructed. com/aspect-ratios-of-video-games/	//
	private float sw; // ScreenWidth.
	private float sh; // ScreenHeight.
	
	public GUITexture GUITextureBackgroundImage;
	public Texture TextureHeaderSelectCareerLevelImage;
	public GUIStyle StyleButtonLeftArrow;
	public GUIStyle StyleButtonRightArrow;
	public GUIStyle StyleButtonSelectCareerLevel;
	public GUIStyle StyleButtonBack;
	public GUIStyle StyleButtonPlay;
	
	public AudioSource ClickSoundAudioSource;
	
	/// <summary>
	/// Set when a scene load is requested, and cleared at the end of any OnGUI call in which
	/// Application.isLoadingLevel reports false.
	/// </summary>
	private bool LoadingScreenOn = false;
	public Texture TextureLoadingScreen;
	
	public string RaceMode;
	public int RaceModeInt;
	
	public int[] ArrayOfInfoAboutLevelLocked;
	
	/// <summary>
	/// Index 0 is drawn for playable levels and index 1 for levels beyond the stored progress, so
	/// this list needs two entries.
	/// </summary>
	public List<Texture2D> ListOfLockTextures = new List<Texture2D>();
	/// <summary>
	/// Its count sets how many career levels exist: CareerLevelIndexMax and the arrow wraparound
	/// both derive from it. ListOfLevelImageTextures is indexed the same way, so it needs at least
	/// as many entries.
	/// </summary>
	public List<Texture2D> ListOfCareerLevelInfoTextures = new List<Texture2D>();
	public List<Texture2D> ListOfLevelImageTextures = new List<Texture2D>();
	/// <summary>
	/// Index 0 is the default strip. Index 1 is shown after Play is pressed on a locked level, and
	/// the arrow buttons reset it to 0.
	/// </summary>
	public List<Texture2D> ListOfInfoTextures = new List<Texture2D>();
	
	public int InfoTextureIndex;
	/// <summary>
	/// The highest unlocked level, so levels 0 through this value are playable; with a stored 2,
	/// levels 0, 1 and 2 open and level 3 shows the lock.
	/// </summary>
	public int CareerLevelIndex;
	public int ChosenCareerLevelIndex;
	public int CareerLevelIndexMax;
	
	public virtual void  OnGUI ()
	{
		
		sw = Screen.width;
		sh = Screen.height;
		
		// Refreshed every frame so the background's pixel inset follows resolution or orientation
		// changes.
		Rect backgroundInset = GUITextureBackgroundImage.pixelInset;
		backgroundInset.width = sw;
		backgroundInset.height = sh;
		GUITextureBackgroundImage.pixelInset = backgroundInset;
		
		// Each rect scales with the screen; at 1280x720 the header sits at x 416 with width 460.8
		// and height 122.4.
		GUI.DrawTexture(new Rect(sw*0.325f, sh*0.0f, sw*0.36f, sh*0.17f), TextureHeaderSelectCareerLevelImage); 
		GUI.DrawTexture(new Rect(sw*0.06f, sh*0.15f, sw*0.3f, sh*0.5f), ListOfCareerLevelInfoTextures[ChosenCareerLevelIndex]);
		GUI.DrawTexture(new Rect(sw*0.39f, sh*0.6f, sw*0.7f, sh*0.07f), ListOfInfoTextures[InfoTextureIndex]);
		// A level counts as playable when its index does not exceed the stored progress, the same
		// test Play uses below.
		if(ChosenCareerLevelIndex <= CareerLevelIndex)
			GUI.DrawTexture(new Rect(sw*0.615f, sh*0.2f, sw*0.05f, sh*0.085f), ListOfLockTextures[0]);
		else
			GUI.DrawTexture(new Rect(sw*0.615f, sh*0.2f, sw*0.05f, sh*0.085f), ListOfLockTextures[1]);
		GUI.DrawTexture(new Rect(sw*0.55f, sh*0.31f, sw*0.18f, sh*0.28f), ListOfLevelImageTextures[ChosenCareerLevelIndex]);
		
		////////  BUTTONS  ////////.
		float backWidth = 0.25f;
		float backHeight = 0.16f;
		
		float leftArrowWidth = 0.14f;
		float leftArrowHeight = 0.16f;
		
		float rightArrowWidth = 0.14f;
		float rightArrowHeight = 0.16f;
		
		if(GUI.Button(new Rect(sw*0.05f, sh*0.66f, sw*backWidth, sh*backHeight), string.Empty, StyleButtonBack))
		{
			// The SFX preference defaults to on, and a click that is still playing is not
			// restarted by another press.
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
			
			LoadingScreenOn = true;
			Application.LoadLevel("Career");
		} // End of if-statement.
		if(GUI.Button(new Rect(sw*0.35f, sh*0.36f, sw*leftArrowWidth, sh*leftArrowHeight), string.Empty, StyleButtonLeftArrow))
		{
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
			
			InfoTextureIndex = 0;
			ShowNextCareerLevelObjectOnTheLeft();
		} // End of if-statement.
		if(GUI.Button(new Rect(sw*0.8f, sh*0.36f, sw*rightArrowWidth, sh*rightArrowHeight), string.Empty, StyleButtonRightArrow))
		{
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
			
			InfoTextureIndex = 0;
			ShowNextCareerLevelObjectOnTheRight();	
		} // End of if-statement.
		
		if(GUI.Button(new Rect(sw*0.73f, sh*0.67f, sw*0.18f, sh*0.15f), string.Empty, StyleButtonPlay))
		{
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
			
			// Locked levels fall through to the else branch, which only switches the info strip to
			// its second texture.
			if(ChosenCareerLevelIndex <= CareerLevelIndex)
			{
				// Menu music is paused before entering a race; the jukebox may be absent, hence
				// the null check.
				if(JukeboxScript.instance != null)
					JukeboxScript.instance.Pause();
				
				LoadingScreenOn = true;
		
				PlayerPrefs.SetInt("ChosenCareerLevelIndex", ChosenCareerLevelIndex);
		
				// Time-trial levels store CareerGoalTime and the others store CareerGoalPosition.
				// An index above 7 writes neither track nor mode, so the previously stored
				// ChosenTrack decides the scene.
				if(ChosenCareerLevelIndex == 0)
				{
					PlayerPrefs.SetInt("ChosenTrack", 0);
					PlayerPrefs.SetInt("RaceMode", RaceModeType.TimeTrial);
					PlayerPrefs.SetFloat("CareerGoalTime", 67.0f); // The player is given 67 sec, so this is what player must beat.
				} // End of if-statement
				else if(ChosenCareerLevelIndex == 1)
				{
					PlayerPrefs.SetInt("ChosenTrack", 1);
					PlayerPrefs.SetInt("RaceMode", RaceModeType.Normal); 
					PlayerPrefs.SetInt("CareerGoalPosition", 3); // Goal position should be in range [1, NumberOfHumanCars].
				} // End of if-statement
				else if(ChosenCareerLevelIndex == 2)
				{
					PlayerPrefs.SetInt("ChosenTrack", 0);
					PlayerPrefs.SetInt("RaceMode", RaceModeType.Normal);
					PlayerPrefs.SetInt("CareerGoalPosition", 2); // Goal position should be in range [1, NumberOfHumanCars].
				} // End of if-statement
				else if(ChosenCareerLevelIndex == 3)
				{
					PlayerPrefs.SetInt("ChosenTrack", 1);
					PlayerPrefs.SetInt("RaceMode", RaceModeType.TimeTrial);
					PlayerPrefs.SetFloat("CareerGoalTime", 82.0f); // The player is given 82 sec, so this is what player must beat.
				} // End of if-statement
				else if(ChosenCareerLevelIndex == 4)
				{
					PlayerPrefs.SetInt("ChosenTrack", 2);
					PlayerPrefs.SetInt("RaceMode", RaceModeType.Normal);
					PlayerPrefs.SetInt("CareerGoalPosition", 2); // Goal position should be in range [1, NumberOfHumanCars].
				} // End of if-statement
				else if(ChosenCareerLevelIndex == 5)
				{
					PlayerPrefs.SetInt("ChosenTrack", 2);
					PlayerPrefs.SetInt("RaceMode", RaceModeType.TimeTrial);
					PlayerPrefs.SetFloat("CareerGoalTime", 86.0f); // The player is given 86 sec, so this is what player must beat.
				} // End of if-statement
				else if(ChosenCareerLevelIndex == 6)
				{
					PlayerPrefs.SetInt("ChosenTrack", 1);
					PlayerPrefs.SetInt("RaceMode", RaceModeType.Elimination); 
					PlayerPrefs.SetInt("CareerGoalPosition", 1); // Goal position should be in range [1, NumberOfHumanCars].
				} // End of if-statement
				else if(ChosenCareerLevelIndex == 7)
				{
					PlayerPrefs.SetInt("ChosenTrack", 2);
					PlayerPrefs.SetInt("RaceMode", RaceModeType.Normal);
					PlayerPrefs.SetInt("CareerGoalPosition", 1); // Goal position should be in range [1, NumberOfHumanCars].
				} // End of if-statement
		
				// The scene name is the track number as text; level 4 stores track 2 and loads
				// scene "2".
				Application.LoadLevel(PlayerPrefs.GetInt("ChosenTrack", 0).ToString());
			} // End of if-statement.
			else
				InfoTextureIndex = 1;
			
		} // End of if-statement.
		
		if(LoadingScreenOn)
		{
			// A lower GUI.depth draws this script's GUI above others. The box is centred at the
			// texture's pixel size, not scaled to the screen.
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
		
		Rect backgroundInset = GUITextureBackgroundImage.pixelInset;
		backgroundInset.width = sw;
		backgroundInset.height = sh;
		GUITextureBackgroundImage.pixelInset = backgroundInset;
		
		// Derived from the info texture count (8 textures give 7) and published so other scenes
		// can read the last career index.
		CareerLevelIndexMax = ListOfCareerLevelInfoTextures.Count - 1;
		PlayerPrefs.SetInt("CareerLevelIndexMax", CareerLevelIndexMax);
		
		CareerLevelIndex = PlayerPrefs.GetInt("CareerLevelIndex", 0); 
		// The picker opens on the newest unlocked level.
		ChosenCareerLevelIndex = CareerLevelIndex;
		
	} // End of Awake().
	public virtual void  ShowNextCareerLevelObjectOnTheLeft ()
	{
		// Stepping left from the first level wraps to the last.
		if(ChosenCareerLevelIndex == 0)
			ChosenCareerLevelIndex = ListOfCareerLevelInfoTextures.Count - 1; 
		else
			ChosenCareerLevelIndex -= 1;
	} // End of ShowNextCareerLevelObjectOnTheLeft().
	
	public virtual void  ShowNextCareerLevelObjectOnTheRight ()
	{
		// Stepping right from the last level wraps to the first.
		if(ChosenCareerLevelIndex == ListOfCareerLevelInfoTextures.Count - 1)
			ChosenCareerLevelIndex = 0;
		else
			ChosenCareerLevelIndex += 1;
	} // End of ShowNextCareerLevelObjectOnTheRight().
}
