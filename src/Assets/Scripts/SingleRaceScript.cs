/*
 * Draws the single-race mode menu on every GUI pass, with positions and sizes taken as fractions
 * of the current screen so that it scales with any resolution. The three mode buttons all go
 * through ChooseRaceMode, which stores the chosen mode in the RaceMode pref and loads SelectTrack.
 * The fourth button returns to SelectRaceType, and a loading overlay is drawn while a level load
 * is in progress.
 */
using UnityEngine;
using System; 
 
[Serializable]
public class SingleRaceScript : MonoBehaviour
{
	// For aspect ratio calculations. URL -> www. gamedesigndeconstructed. com/aspect-ratios-of-video-games/	//
	private float sw; // ScreenWidth.
	private float sh; // ScreenHeight.

	public Texture TextureBackgroundImage;
	public Texture TextureCarImage;
	public Texture TextureGameNameImage;
	
	public GUIStyle StyleButtonNormal;
	public GUIStyle StyleButtonTimeTrial;
	public GUIStyle StyleButtonElimination;
	public GUIStyle StyleButtonBack;
	
	public AudioSource ClickSoundAudioSource;
	
	private bool LoadingScreenOn = false;
	public Texture TextureLoadingScreen;
	
	public virtual void  OnGUI ()
	{
		
		sw = Screen.width;
		sh = Screen.height;
		
		GUI.DrawTexture(new Rect(0, 0, sw, sh), TextureBackgroundImage);
		GUI.DrawTexture(new Rect(sw*0.16f, sh*-0.04f, sw*0.55f, sh*0.45f), TextureGameNameImage);
		GUI.DrawTexture(new Rect(sw*0.49f, sh*0.16f, sw*0.45f, sh*0.7f), TextureCarImage);
		
		////////  BUTTONS  ////////.
		float mainButtonWidth = 0.25f;
		float mainButtonHeight = 0.15f;
		
		// Rows are 11% of the height apart but each button is 15% high, so neighbouring rects
		// overlap by 4%; clicks at 0.4 and 0.52 of the height each fall in one button only.
		if(GUI.Button(new Rect(sw*0.23f, sh*0.33f, sw*mainButtonWidth, sh*mainButtonHeight), string.Empty, StyleButtonNormal))
			ChooseRaceMode(RaceModeType.Normal);
		if(GUI.Button(new Rect(sw*0.23f, sh*0.44f, sw*mainButtonWidth, sh*mainButtonHeight), string.Empty, StyleButtonTimeTrial))
			ChooseRaceMode(RaceModeType.TimeTrial);
		if(GUI.Button(new Rect(sw*0.23f, sh*0.55f, sw*mainButtonWidth, sh*mainButtonHeight), string.Empty, StyleButtonElimination))
			ChooseRaceMode(RaceModeType.Elimination);
		if(GUI.Button(new Rect(sw*0.23f, sh*0.66f, sw*mainButtonWidth, sh*mainButtonHeight), string.Empty, StyleButtonBack))
		{
			// SFX defaults to 1, so the click plays unless sound effects were switched off, and a
			// click that is still playing is not restarted.
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
			
			Application.LoadLevel("SelectRaceType");
		} // End of if-statement.
		
		if(LoadingScreenOn)
		{
			GUI.depth = -10;
			// The overlay is centred at the texture's own pixel size, not scaled like the rest.
			GUI.Box(new Rect( (Screen.width - TextureLoadingScreen.width)/2, (Screen.height - TextureLoadingScreen.height)/2, TextureLoadingScreen.width, TextureLoadingScreen.height ), TextureLoadingScreen);
		} // End of if-statement.
		
		if(Application.isLoadingLevel == false)
			LoadingScreenOn = false;
		
	} // End of OnGUI().
	
	public virtual void  ChooseRaceMode (int raceMode)
	{
		if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
			ClickSoundAudioSource.Play();
		
		PlayerPrefs.SetInt("RaceMode", raceMode);
		LoadingScreenOn = true;
		Application.LoadLevel("SelectTrack");
	} // End of ChooseRaceMode().
}
