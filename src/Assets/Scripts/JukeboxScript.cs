using UnityEngine;
using System.Collections;

/// <summary>
/// Music player that persists across scene loads. Only one instance is kept.
/// </summary>
public class JukeboxScript : MonoBehaviour 
{
	public static JukeboxScript instance; // Declared as STATIC thus the property will be SHARED among the script INSTANCES!
	
	public float MaxBackgroundMusicVolume;
	
	public AudioSource AudioSourceMenuBackgroundMusic; // Its AudioClip ALWAYS PLAYS except on the Game level / scene

	public static JukeboxScript GetInstance()
	{
		return instance;
	}
	
	public void Awake()
	{
		if (instance != null && instance != this) 
		{
			// Returns before DontDestroyOnLoad so the duplicate is never made persistent.
			Destroy(gameObject); // When performing a Level-Load, EVERY NEW SCENE which gets LOADED will CLONE the "Jukebox" instance. This Conditional won't allow cloning.
			return;
		} 
		else 
		{
			instance = this;
		}
		
		DontDestroyOnLoad(gameObject);
		
		// This overrides any value set in the Inspector.
		MaxBackgroundMusicVolume = 0.2f;
	}
	
	public void Play()
	{
		if(AudioSourceMenuBackgroundMusic.isPlaying == false)
			AudioSourceMenuBackgroundMusic.Play();
	}
	
	public void Pause()
	{
		AudioSourceMenuBackgroundMusic.Pause();
	}
	
	// Smoothly change volume from min of 0% -> max of 20% ---------------------------------------------
	public IEnumerator FadeMenuBackgroundMusicIn() 
	{
		var currentBackgroundMusicVolume = instance.AudioSourceMenuBackgroundMusic.volume;
		var maxVolume = MaxBackgroundMusicVolume;
		var fadeSpeed = 0.001f; 
		
		// The loop checks the volume, not i. It raises the volume by 0.001 each frame, so going
		// from 0 to 0.2 takes about 200 frames.
		for(float i=(currentBackgroundMusicVolume); instance.AudioSourceMenuBackgroundMusic.volume < maxVolume; i += fadeSpeed) {   
			instance.AudioSourceMenuBackgroundMusic.volume = i;
			yield return null;
	    }
	}    

}
