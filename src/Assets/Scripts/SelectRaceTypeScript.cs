/*
 * Draws the race type menu each OnGUI, using screen-fraction rectangles over a full-screen
 * background. The SingleRace and Career buttons store the choice under the RaceType preference and
 * raise the loading overlay before loading their scenes; Options and Back only load the Options or
 * Main scene. Awake shows an interstitial ad at most once while MainScript's static flag stays
 * set. It also makes sure the menu music from the shared jukebox is playing and fading up to its
 * maximum volume.
 */
using UnityEngine;
using System; 
 
[Serializable]
public class SelectRaceTypeScript : MonoBehaviour
{
	// For aspect ratio calculations. URL -> www. gamedesigndeconstructed. com/aspect-ratios-of-video-games/	//
	private float sw; // ScreenWidth.
	private float sh; // ScreenHeight.

	public Texture TextureBackgroundImage;
	public Texture TextureCarImage;
	public Texture TextureGameNameImage;
	
	public GUIStyle StyleButtonSingleRace;
	public GUIStyle StyleButtonCareer;
	public GUIStyle StyleButtonOptions;
	public GUIStyle StyleButtonBack;
	
	public AudioSource ClickSoundAudioSource;
	
	private bool LoadingScreenOn = false;
	public Texture TextureLoadingScreen;
	
	public virtual void  OnGUI ()
	{
		
		sw = Screen.width;
		sh = Screen.height;
		
		GUI.DrawTexture(new Rect(0, 0, sw, sh), TextureBackgroundImage);
		// The negative vertical factor places the title partly above the top edge.
		GUI.DrawTexture(new Rect(sw*0.16f, sh*-0.04f, sw*0.55f, sh*0.45f), TextureGameNameImage);
		GUI.DrawTexture(new Rect(sw*0.49f, sh*0.16f, sw*0.45f, sh*0.7f), TextureCarImage);
		
		////////  BUTTONS  ////////.
		float mainButtonWidth = 0.25f;
		float mainButtonHeight = 0.15f;
		
		if(GUI.Button(new Rect(sw*0.23f, sh*0.33f, sw*mainButtonWidth, sh*mainButtonHeight), string.Empty, StyleButtonSingleRace))
		{
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
			
			// Stored so later scenes can tell a single race from a career run.
			PlayerPrefs.SetString("RaceType", "SingleRace");
			LoadingScreenOn = true;
			Application.LoadLevel("SingleRace");
		} // End of if-statement.
		if(GUI.Button(new Rect(sw*0.23f, sh*0.44f, sw*mainButtonWidth, sh*mainButtonHeight), string.Empty, StyleButtonCareer))
		{
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
			
			PlayerPrefs.SetString("RaceType", "Career");
			LoadingScreenOn = true;
			Application.LoadLevel("Career");
		} // End of if-statement.
		if(GUI.Button(new Rect(sw*0.23f, sh*0.55f, sw*mainButtonWidth, sh*mainButtonHeight), string.Empty, StyleButtonOptions))
		{
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
			
			Application.LoadLevel("Options");
		} // End of if-statement.
		if(GUI.Button(new Rect(sw*0.23f, sh*0.66f, sw*mainButtonWidth, sh*mainButtonHeight), string.Empty, StyleButtonBack))
		{
			if(PlayerPrefs.GetInt("SFX", 1) != 0	&& !ClickSoundAudioSource.isPlaying)
				ClickSoundAudioSource.Play();
			
			Application.LoadLevel("Main");
		} // End of if-statement.
		
		if(LoadingScreenOn)
		{
			GUI.depth = -10;
			GUI.Box(new Rect( (Screen.width - TextureLoadingScreen.width)/2, (Screen.height - TextureLoadingScreen.height)/2, TextureLoadingScreen.width, TextureLoadingScreen.height ), TextureLoadingScreen);
		} // End of if-statement.
		
		// Clears the overlay flag once no scene load is in progress.
		if(Application.isLoadingLevel == false)
			LoadingScreenOn = false;
		
	} // End of OnGUI().
	
	public virtual void  Awake ()
	{
		
		// The flag is set before the readiness check, so an ad that is not ready on the first
		// visit is not retried on later visits.
		if(MainScript.InterstitialShownInSelectRaceType == false)
		{
			MainScript.InterstitialShownInSelectRaceType = true;
			
			if(AdMobAndroid.isInterstitalReady())
				AdMobAndroid.displayInterstital();
		} // End of if-statement.

		if(PlayerPrefs.GetInt("MusicOn", 1) != 0	&& JukeboxScript.instance != null)
		{
			// Music already playing but below full volume is faded back up rather than restarted.
			if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying) 
			{
				float maxVolume = JukeboxScript.instance.MaxBackgroundMusicVolume;
				
				if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume < maxVolume)
					StartCoroutine(JukeboxScript.instance.FadeMenuBackgroundMusicIn());
			} // End of if-statement.
			
			// This check runs after the one above, so at most one fade coroutine starts per Awake.
			// Music that is stopped is started at zero volume and faded in from silence.
			if(!JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying)
			{
				JukeboxScript.instance.Play();
				
				JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume = 0.0f;

				// The coroutine runs on this MonoBehaviour, so it stops if this object is
				// destroyed by a scene change.
				StartCoroutine(JukeboxScript.instance.FadeMenuBackgroundMusicIn());
			} // End of if-statement.
		} // End of if-statement.
		
	} // End of Awake().
}
