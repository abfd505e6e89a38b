/*
 * Looks up the race HUD's GUITexture objects in the scene by hierarchy path or name, gives them
 * textures loaded from Resources, and hides most of them until other code reveals them. Each digit
 * position of the elimination timer gets one GUITexture per possible digit, and each one is bound
 * once to the matching number texture, so showing a digit means activating the object at that
 * index. The lap and position labels work the other way: a single GUITexture each, plus a list of
 * textures to swap into it. Every list is only appended to, so a second call adds duplicates.
 * GameObject.Find skips inactive objects, so a second call after the hiding done here gets null
 * and throws on GetComponent.
 */
using UnityEngine;

public partial class LapTimeManagerScript : MonoBehaviour
{
	public virtual void InitializeEliminationTimerDigits()
	{
		// A path with slashes is resolved through the hierarchy from a root object. These six
		// objects are the parents of the per-digit children and stay active here.
		GUITextureEHolderMinutes = ((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/Minutes").GetComponent(typeof(GUITexture)));
		GUITextureEHolderDoublePointFirst = ((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/DoublePointFirst").GetComponent(typeof(GUITexture)));
		GUITextureEHolderDoublePointSecond = ((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/DoublePointSecond").GetComponent(typeof(GUITexture)));
		GUITextureEHolderOnesOfSeconds = ((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OnesOfSeconds").GetComponent(typeof(GUITexture)));
		GUITextureEHolderTensOfSeconds = ((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/TensOfSeconds").GetComponent(typeof(GUITexture)));
		GUITextureEHolderOneTenthOfSeconds = ((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OneTenthOfSeconds").GetComponent(typeof(GUITexture)));
		
		// Both colon separators share one texture and never change. The four digit-position
		// parents get no texture of their own, because the visible digits are their children.
		GUITextureEHolderDoublePointFirst.guiTexture.texture = (Texture2D)Resources.Load("Numbers/DoublePoint", typeof(Texture2D));
		GUITextureEHolderDoublePointSecond.guiTexture.texture = (Texture2D)Resources.Load("Numbers/DoublePoint", typeof(Texture2D));
		
		{
			// The child named "0" goes in first, so for every digit list the list index equals the
			// digit the child shows. The texture loop below relies on this order.
			ListOfEMinutes.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/Minutes/0").GetComponent(typeof(GUITexture)));
			ListOfEMinutes.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/Minutes/1").GetComponent(typeof(GUITexture)));
			ListOfEMinutes.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/Minutes/2").GetComponent(typeof(GUITexture)));
			ListOfEMinutes.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/Minutes/3").GetComponent(typeof(GUITexture)));
			ListOfEMinutes.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/Minutes/4").GetComponent(typeof(GUITexture)));
			ListOfEMinutes.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/Minutes/5").GetComponent(typeof(GUITexture)));
			ListOfEMinutes.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/Minutes/6").GetComponent(typeof(GUITexture)));
			ListOfEMinutes.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/Minutes/7").GetComponent(typeof(GUITexture)));
			ListOfEMinutes.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/Minutes/8").GetComponent(typeof(GUITexture)));
			ListOfEMinutes.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/Minutes/9").GetComponent(typeof(GUITexture)));
			
			// All ten start hidden. To show minute digit d, the object at index d is activated,
			// and whichever one was shown before has to be turned off, or two digits would
			// overlap.
			ListOfEMinutes[0].gameObject.SetActive(false);
			ListOfEMinutes[1].gameObject.SetActive(false);
			ListOfEMinutes[2].gameObject.SetActive(false);
			ListOfEMinutes[3].gameObject.SetActive(false);
			ListOfEMinutes[4].gameObject.SetActive(false);
			ListOfEMinutes[5].gameObject.SetActive(false);
			ListOfEMinutes[6].gameObject.SetActive(false);
			ListOfEMinutes[7].gameObject.SetActive(false);
			ListOfEMinutes[8].gameObject.SetActive(false);
			ListOfEMinutes[9].gameObject.SetActive(false);
		}
		
		{
			ListOfEOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OnesOfSeconds/0").GetComponent(typeof(GUITexture)));
			ListOfEOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OnesOfSeconds/1").GetComponent(typeof(GUITexture)));
			ListOfEOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OnesOfSeconds/2").GetComponent(typeof(GUITexture)));
			ListOfEOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OnesOfSeconds/3").GetComponent(typeof(GUITexture)));
			ListOfEOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OnesOfSeconds/4").GetComponent(typeof(GUITexture)));
			ListOfEOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OnesOfSeconds/5").GetComponent(typeof(GUITexture)));
			ListOfEOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OnesOfSeconds/6").GetComponent(typeof(GUITexture)));
			ListOfEOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OnesOfSeconds/7").GetComponent(typeof(GUITexture)));
			ListOfEOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OnesOfSeconds/8").GetComponent(typeof(GUITexture)));
			ListOfEOnesOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OnesOfSeconds/9").GetComponent(typeof(GUITexture)));
			
			ListOfEOnesOfSeconds[0].gameObject.SetActive(false);
			ListOfEOnesOfSeconds[1].gameObject.SetActive(false);
			ListOfEOnesOfSeconds[2].gameObject.SetActive(false);
			ListOfEOnesOfSeconds[3].gameObject.SetActive(false);
			ListOfEOnesOfSeconds[4].gameObject.SetActive(false);
			ListOfEOnesOfSeconds[5].gameObject.SetActive(false);
			ListOfEOnesOfSeconds[6].gameObject.SetActive(false);
			ListOfEOnesOfSeconds[7].gameObject.SetActive(false);
			ListOfEOnesOfSeconds[8].gameObject.SetActive(false);
			ListOfEOnesOfSeconds[9].gameObject.SetActive(false);
		}
		
		{
			ListOfEOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OneTenthOfSeconds/0").GetComponent(typeof(GUITexture)));
			ListOfEOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OneTenthOfSeconds/1").GetComponent(typeof(GUITexture)));
			ListOfEOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OneTenthOfSeconds/2").GetComponent(typeof(GUITexture)));
			ListOfEOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OneTenthOfSeconds/3").GetComponent(typeof(GUITexture)));
			ListOfEOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OneTenthOfSeconds/4").GetComponent(typeof(GUITexture)));
			ListOfEOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OneTenthOfSeconds/5").GetComponent(typeof(GUITexture)));
			ListOfEOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OneTenthOfSeconds/6").GetComponent(typeof(GUITexture)));
			ListOfEOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OneTenthOfSeconds/7").GetComponent(typeof(GUITexture)));
			ListOfEOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OneTenthOfSeconds/8").GetComponent(typeof(GUITexture)));
			ListOfEOneTenthOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/OneTenthOfSeconds/9").GetComponent(typeof(GUITexture)));
			
			ListOfEOneTenthOfSeconds[0].gameObject.SetActive(false);
			ListOfEOneTenthOfSeconds[1].gameObject.SetActive(false);
			ListOfEOneTenthOfSeconds[2].gameObject.SetActive(false);
			ListOfEOneTenthOfSeconds[3].gameObject.SetActive(false);
			ListOfEOneTenthOfSeconds[4].gameObject.SetActive(false);
			ListOfEOneTenthOfSeconds[5].gameObject.SetActive(false);
			ListOfEOneTenthOfSeconds[6].gameObject.SetActive(false);
			ListOfEOneTenthOfSeconds[7].gameObject.SetActive(false);
			ListOfEOneTenthOfSeconds[8].gameObject.SetActive(false);
			ListOfEOneTenthOfSeconds[9].gameObject.SetActive(false);
		}
		
		{
			// This list has only six children, 0 to 5, because the tens of seconds in a seconds
			// value below 60 can't go above 5. For example, 47.3 s has a tens digit of 4. Indexing
			// 6 or more would throw ArgumentOutOfRangeException.
			ListOfETensOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/TensOfSeconds/0").GetComponent(typeof(GUITexture)));
			ListOfETensOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/TensOfSeconds/1").GetComponent(typeof(GUITexture)));
			ListOfETensOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/TensOfSeconds/2").GetComponent(typeof(GUITexture)));
			ListOfETensOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/TensOfSeconds/3").GetComponent(typeof(GUITexture)));
			ListOfETensOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/TensOfSeconds/4").GetComponent(typeof(GUITexture)));
			ListOfETensOfSeconds.Add((GUITexture)GameObject.Find("GUITextures/EliminationTimerDigits/TensOfSeconds/5").GetComponent(typeof(GUITexture)));
			
			ListOfETensOfSeconds[0].gameObject.SetActive(false);
			ListOfETensOfSeconds[1].gameObject.SetActive(false);
			ListOfETensOfSeconds[2].gameObject.SetActive(false);
			ListOfETensOfSeconds[3].gameObject.SetActive(false);
			ListOfETensOfSeconds[4].gameObject.SetActive(false);
			ListOfETensOfSeconds[5].gameObject.SetActive(false);
		}
		
		// This loads "Numbers/0" through "Numbers/9", so ListOfNumberTextures[i] is the image of
		// digit i. The loops below need this list to hold at least as many entries as the longest
		// digit list.
		for(int i = 0; i < 10; i++)
		{
			ListOfNumberTextures.Add((Texture2D)Resources.Load("Numbers/" + i.ToString(), typeof(Texture2D)));
		}
		
		// The counter pairs each digit object with the texture at the same index. For example, the
		// fourth element of ListOfEMinutes (index 3) is given "Numbers/3", which matches the child
		// named "3".
		int counter = 0;
		foreach(GUITexture i in ListOfEMinutes)
		{
			i.guiTexture.texture = ListOfNumberTextures[counter];
			counter++;
		}
		
		counter = 0;
		foreach(GUITexture i in ListOfEOnesOfSeconds)
		{
			i.guiTexture.texture = ListOfNumberTextures[counter];
			counter++;
		}
		
		counter = 0;
		foreach(GUITexture i in ListOfEOneTenthOfSeconds)
		{
			i.guiTexture.texture = ListOfNumberTextures[counter];
			counter++;
		}
		
		counter = 0;
		// The tens list has six entries, so only textures 0 to 5 are used here.
		foreach(GUITexture i in ListOfETensOfSeconds)
		{
			i.guiTexture.texture = ListOfNumberTextures[counter];
			counter++;
		}
	}
	
	/// <summary>
	/// Collects the four starting-light number objects, children "0" to "3", in index order. Each
	/// one gets "StartingLightNumbers/" plus its index as its texture, so element 2 shows
	/// "StartingLightNumbers/2", and then it is hidden. The texture is bound to the object once, so
	/// later code shows a number by activating the object at that index rather than by swapping
	/// textures.
	/// </summary>
	public virtual void InitializeListOfStartingLightNumbers()
	{
		ListOfStartingLightNumbers.Add((GUITexture)GameObject.Find("GUITextures/StartingLightNumbers/0").GetComponent(typeof(GUITexture)));
		ListOfStartingLightNumbers.Add((GUITexture)GameObject.Find("GUITextures/StartingLightNumbers/1").GetComponent(typeof(GUITexture)));
		ListOfStartingLightNumbers.Add((GUITexture)GameObject.Find("GUITextures/StartingLightNumbers/2").GetComponent(typeof(GUITexture)));
		ListOfStartingLightNumbers.Add((GUITexture)GameObject.Find("GUITextures/StartingLightNumbers/3").GetComponent(typeof(GUITexture)));
		int counter = 0;
		foreach(GUITexture i in ListOfStartingLightNumbers)
		{
			i.guiTexture.texture = (Texture2D)Resources.Load("StartingLightNumbers/" + counter.ToString(), typeof(Texture2D));
			i.gameObject.SetActive(false);
			counter++;
		}
	}
	
	/// <summary>
	/// Finds the remaining HUD objects by bare name, which searches the whole scene instead of one
	/// path. It loads their textures and hides the labels that should appear only at certain points
	/// in the race. Each Find must succeed while the object is still active, or the following
	/// GetComponent or SetActive throws.
	/// </summary>
	public virtual void InitializeOtherGUITextures()
	{
		// Calling gameObject on a GameObject returns the same object. These three timer roots are
		// only stored, so their whole digit groups can be toggled together.
		GUITextureHolderRaceTimeDigitsGameObject = GameObject.Find("RaceTimeDigits").gameObject;
		GUITextureHolderFastestLapTimeDigitsGameObject = GameObject.Find("FastestLapTimeDigits").gameObject;
		GUITextureHolderEliminationTimerDigitsGameObject = GameObject.Find("EliminationTimerDigits").gameObject;
		GUITextureHolderCornerWarningSign = ((GUITexture)GameObject.Find("CornerWarningSignLabel").GetComponent(typeof(GUITexture)));
		// The two corner textures are kept in fields for swapping into the warning sign. The sign
		// itself gets no texture here and is left active.
		CornerHardLeft = ((Texture2D)Resources.Load("LabelCornerSign/CornerHardLeft1"));
		CornerHardRight = ((Texture2D)Resources.Load("LabelCornerSign/CornerHardRight1"));
		
		// The lap label is hidden and has no texture assigned here, so it shows nothing until a
		// texture from the list below is set on it and it is activated.
		GUITextureHolderLapNumberLabel = ((GUITexture)GameObject.Find("LapNumberLabel").GetComponent(typeof(GUITexture)));
		GUITextureHolderLapNumberLabel.gameObject.SetActive(false);
		{
			// The textures are grouped by total lap count: two for a 2-lap race, then three, then
			// four. Lap L of N is at index N*(N-1)/2 - 1 + (L - 1). For example, lap 2 of 3 gives
			// 3 - 1 + 1 = 3, which is Lap2Slash3. Only totals of 2 to 4 laps have entries.
			ListOfLapNumberTextures.Add((Texture2D)Resources.Load("LabelLap/Lap1Slash2", typeof(Texture2D)));
			ListOfLapNumberTextures.Add((Texture2D)Resources.Load("LabelLap/Lap2Slash2", typeof(Texture2D)));
			
			ListOfLapNumberTextures.Add((Texture2D)Resources.Load("LabelLap/Lap1Slash3", typeof(Texture2D)));
			ListOfLapNumberTextures.Add((Texture2D)Resources.Load("LabelLap/Lap2Slash3", typeof(Texture2D)));
			ListOfLapNumberTextures.Add((Texture2D)Resources.Load("LabelLap/Lap3Slash3", typeof(Texture2D)));
			
			ListOfLapNumberTextures.Add((Texture2D)Resources.Load("LabelLap/Lap1Slash4", typeof(Texture2D)));
			ListOfLapNumberTextures.Add((Texture2D)Resources.Load("LabelLap/Lap2Slash4", typeof(Texture2D)));
			ListOfLapNumberTextures.Add((Texture2D)Resources.Load("LabelLap/Lap3Slash4", typeof(Texture2D)));
			ListOfLapNumberTextures.Add((Texture2D)Resources.Load("LabelLap/Lap4Slash4", typeof(Texture2D)));
		}
		
		GUITextureHolderPositionLabel = ((GUITexture)GameObject.Find("PositionLabel").GetComponent(typeof(GUITexture)));
		GUITextureHolderPositionLabel.gameObject.SetActive(false);
		{
			// Position p of 4 is at index p - 1. For example, third place is index 2 (Pos3Slash4).
			// Only textures for exactly four racers exist.
			ListOfPositionTextures.Add((Texture2D)Resources.Load("LabelPos/Pos1Slash4", typeof(Texture2D)));
			ListOfPositionTextures.Add((Texture2D)Resources.Load("LabelPos/Pos2Slash4", typeof(Texture2D)));
			ListOfPositionTextures.Add((Texture2D)Resources.Load("LabelPos/Pos3Slash4", typeof(Texture2D)));
			ListOfPositionTextures.Add((Texture2D)Resources.Load("LabelPos/Pos4Slash4", typeof(Texture2D)));
		}
		
		GUITextureHolderRaceOverLabel = ((GUITexture)GameObject.Find("RaceOverLabel").GetComponent(typeof(GUITexture)));
		// Unlike the lap and position labels, the race-over label gets its only texture now, so
		// revealing it needs nothing more than SetActive(true).
		GUITextureHolderRaceOverLabel.guiTexture.texture = (Texture)(Resources.Load("LabelRaceOver/RaceOver1"));
		GUITextureHolderRaceOverLabel.gameObject.SetActive(false);
		
		GUITextureHolderRaceTimeLabel = ((GUITexture)GameObject.Find("RaceTimeLabel").GetComponent(typeof(GUITexture)));
		// The race time label is the one label here that is textured and left visible from the
		// start.
		GUITextureHolderRaceTimeLabel.guiTexture.texture = (Texture)(Resources.Load("RaceTimeLabels/RaceTimeLabel1"));
		
		GUITextureHolderFastestLapTimeLabel = ((GUITexture)GameObject.Find("FastestLapTimeLabel").GetComponent(typeof(GUITexture)));
		GUITextureHolderFastestLapTimeLabel.guiTexture.texture = (Texture)(Resources.Load("LabelFastestLapTime/FastestLapTime1"));
		// The fastest lap label is textured now but stays hidden until it is activated.
		GUITextureHolderFastestLapTimeLabel.gameObject.SetActive(false);
		
		GUITextureHolderEliminationTimerLabel = ((GUITexture)GameObject.Find("EliminationTimerLabel").GetComponent(typeof(GUITexture)));
		// The elimination timer label gets no texture here, only hiding, so it displays whatever
		// texture the scene object already carries.
		GUITextureHolderEliminationTimerLabel.gameObject.SetActive(false);
	}
}
