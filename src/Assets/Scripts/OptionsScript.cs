/*
 * Draws the options menu every frame with Unity's immediate-mode GUI and saves each choice to
 * PlayerPrefs under "MusicOn", "SFX" and "Steering". Awake runs first and sets each toggle
 * button's normal background to its On or Off texture from the saved values. OnGUI then treats
 * that background as the toggle's current state: a click compares it, swaps it and writes the new
 * value. The music toggle also pauses or plays the shared JukeboxScript.instance, and Back loads
 * the SelectRaceType scene.
 */
using UnityEngine;

[System.Serializable]
public class OptionsScript : MonoBehaviour 
{
	// Variables
		// Common values
		float sw;
		float sh;

		public Texture TextureBackgroundImage; 
		public Texture TextureOptionsImage;
		public Texture TextureOnImage;
		public Texture TextureOffImage;
		public Texture TextureMusic;
		public Texture TextureSound;
		public Texture TextureSteering;
		public Texture TextureTiltOn;
		public Texture TextureTiltOff;
		public Texture TextureWheelOn;
		public Texture TextureWheelOff;
	
		public GUIStyle StyleButtonBack;
		public GUIStyle StyleButtonMusic;
		public GUIStyle StyleButtonSound;
		public GUIStyle StyleButtonSteering;
		public GUIStyle StyleButtonTilt;
		public GUIStyle StyleButtonWheel;

		public AudioSource ClickSoundAudioSource;

		private bool LoadingScreenOn;
		public Texture TextureLoadingScreen;
	
	// Methods
		// Draw options	
		public void OnGUI ()
		{
			// To get graphics size on differend resolution
			sw = Screen.width;
			sh = Screen.height;
	
			// Background
			GUI.DrawTexture(new Rect(0, 0, sw, sh), TextureBackgroundImage);
			GUI.DrawTexture(new Rect(sw*0.325f, sh*0.00f, sw*0.360f, sh*0.17f), TextureOptionsImage);
	
			// Button values
			float XRelative = 0.23f;
			float ImageWidthRelative = 0.20f;
			float ImageHeightRelative = 0.1f;
		
			float YRelative = 0.2f;

			// Options texts images
			GUI.DrawTexture(new Rect(sw*(XRelative), sh*(0.28f), sw*ImageWidthRelative, sh*ImageHeightRelative), TextureMusic);
			GUI.DrawTexture(new Rect(sw*(XRelative), sh*(0.410f), sw*ImageWidthRelative, sh*ImageHeightRelative), TextureSound);
			GUI.DrawTexture(new Rect(sw*(XRelative), sh*(0.540f), sw*ImageWidthRelative, sh*ImageHeightRelative), TextureSteering);

			// Buttons
			if (GUI.Button(new Rect(sw*(XRelative+0.19f), sh*(YRelative+0.06f), sw*0.08f, sh*0.15f), string.Empty, StyleButtonMusic))
			{			
			// Play button sound
			if (PlayerPrefs.GetInt("SFX", 1) != 0)
			{
				if (!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
			}
			
				// The toggle reads its state from the style's background texture, not from
				// PlayerPrefs. If the background is neither TextureOnImage nor TextureOffImage,
				// neither branch runs and the click only plays the sound.
				if (StyleButtonMusic.normal.background == TextureOnImage)
				{
					StyleButtonMusic.normal.background = (Texture2D)TextureOffImage;
					PlayerPrefs.SetInt("MusicOn", 0);
		
					// The preference is saved even when no jukebox instance exists, so the choice
					// still applies wherever "MusicOn" is read later.
					if (JukeboxScript.instance != null) JukeboxScript.instance.Pause();
				}
				else if (StyleButtonMusic.normal.background == TextureOffImage)
				{
					StyleButtonMusic.normal.background = (Texture2D)TextureOnImage;
					PlayerPrefs.SetInt("MusicOn", 1);
				
					if (JukeboxScript.instance != null) JukeboxScript.instance.Play();
				}
			}
			// Buttons
			if (GUI.Button(new Rect(sw*(XRelative+0.19f), sh*(YRelative+0.190f), sw*0.08f, sh*0.15f), string.Empty, StyleButtonSound))
			{			
			// Play button sound
			if (PlayerPrefs.GetInt("SFX", 1) != 0)
			{
				if (!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
			}
			
				// The click sound above checks "SFX" before it is changed. Turning sound on
				// therefore plays nothing on that click, because the stored value is still 0,
				// while turning it off still plays the click.
				if (StyleButtonSound.normal.background == TextureOnImage)
				{
					StyleButtonSound.normal.background = (Texture2D)TextureOffImage;
					PlayerPrefs.SetInt("SFX", 0);
				}
				else if (StyleButtonSound.normal.background == TextureOffImage)
				{
					StyleButtonSound.normal.background = (Texture2D)TextureOnImage;
					PlayerPrefs.SetInt("SFX", 1);
				}
			}
			// Steering
			if (GUI.Button(new Rect(sw*(XRelative+0.19f), sh*(YRelative+0.320f), sw*0.08f, sh*0.15f), string.Empty, StyleButtonTilt))
			{
			// Play button sound
			if (PlayerPrefs.GetInt("SFX", 1) != 0)
			{
				if (!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
			}
			
				// Tilt and Wheel work as a radio pair: each button sets both backgrounds, so only
				// the chosen mode shows its On texture. Clicking the mode that is already selected
				// writes the same values again.
				StyleButtonTilt.normal.background = (Texture2D)TextureTiltOn;
				StyleButtonWheel.normal.background = (Texture2D)TextureWheelOff;
				PlayerPrefs.SetInt("Steering", SteeringModeType.Tilt);
			}
			if (GUI.Button(new Rect(sw*(XRelative+0.28f), sh*(YRelative+0.320f), sw*0.08f, sh*0.15f), string.Empty, StyleButtonWheel))
			{
			// Play button sound
			if (PlayerPrefs.GetInt("SFX", 1) != 0)
			{
				if (!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
			}
			
				StyleButtonTilt.normal.background = (Texture2D)TextureTiltOff;
				StyleButtonWheel.normal.background = (Texture2D)TextureWheelOn;
				PlayerPrefs.SetInt("Steering", SteeringModeType.Wheel);
			}
			
			// Back
			float ExitButtonWidthRelative = 0.25f;
			float ExitButtonHeightRelative = 0.16f;
		
			if (GUI.Button(new Rect(sw*0.6f, sh*(0.62f), sw*ExitButtonWidthRelative, sh*ExitButtonHeightRelative), string.Empty, StyleButtonBack))
			{
			// Play button sound
			if (PlayerPrefs.GetInt("SFX", 1) != 0)
			{
				if (!ClickSoundAudioSource.isPlaying) ClickSoundAudioSource.Play();
			}
		
			Application.LoadLevel("SelectRaceType");
			}
			
			if (LoadingScreenOn == true)
			{
				GUI.depth = -10;
				GUI.Box(new Rect((Screen.width - TextureLoadingScreen.width) / 2, (Screen.height - TextureLoadingScreen.height) / 2, TextureLoadingScreen.width, TextureLoadingScreen.height), TextureLoadingScreen);
			}
		
			if (!Application.isLoadingLevel) LoadingScreenOn = false;
		}
	
		// Awake is called when the script instance is being loaded, so no values are null
		public void Awake()
		{
			// Set default states for music, if music is off and switch it off and do not play, else keep playing
			if (PlayerPrefs.GetInt("MusicOn", 1) != 0)
			{
			// This only fades the music back up when it is already playing below its maximum
			// volume. It never starts music that is stopped.
			if (JukeboxScript.instance != null && JukeboxScript.instance.AudioSourceMenuBackgroundMusic.isPlaying == true)
				{
				if(JukeboxScript.instance.AudioSourceMenuBackgroundMusic.volume < JukeboxScript.instance.MaxBackgroundMusicVolume) StartCoroutine(JukeboxScript.instance.FadeMenuBackgroundMusicIn());
				}
			}
		
			// Sound and music button states
			if (PlayerPrefs.GetInt("MusicOn", 1) != 0) StyleButtonMusic.normal.background = (Texture2D)TextureOnImage;
			else if (PlayerPrefs.GetInt("MusicOn", 1) == 0) StyleButtonMusic.normal.background = (Texture2D)TextureOffImage;

			if (PlayerPrefs.GetInt("SFX", 1) != 0) StyleButtonSound.normal.background = (Texture2D)TextureOnImage;
			else StyleButtonSound.normal.background = (Texture2D)TextureOffImage;

			// A missing "Steering" key counts as Tilt, and any stored value other than Wheel also
			// shows Tilt as selected.
			bool Wheel = PlayerPrefs.GetInt("Steering", SteeringModeType.Tilt) == SteeringModeType.Wheel;
			StyleButtonTilt.normal.background = (Texture2D)(Wheel ? TextureTiltOff : TextureTiltOn);
			StyleButtonWheel.normal.background = (Texture2D)(Wheel ? TextureWheelOn : TextureWheelOff);
		}
	}
