/*
 * Runs the race-timing side of a race scene, in one part of a partial MonoBehaviour. A per-frame
 * elimination countdown removes the last-placed AI car each time it expires and redraws its
 * digits. A trigger collider counts laps and records lap times for the player and for AI cars.
 * Coroutines delay the race-over label and the move to the results scene. Helpers shuffle arrays
 * in place and wire up the race-time digit objects. Lap progress depends on static flags for the
 * player and per-car flags on each AI script, which are cleared here once a lap is counted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class LapTimeManagerScript : MonoBehaviour {
	
	/// <summary>
	/// Meant to be called once per frame, since it subtracts the frame time. Each digit position
	/// has one child object per possible value, and only the object for the current value is kept
	/// active. It relies on every EPreviousActive…GameObject field holding an object before the
	/// first call.
	/// </summary>
	public virtual void UpdateEliminationTimerDigits() {
		EliminationCurrentTime -= Time.deltaTime;
		// On expiry the countdown restarts at its full length and one car is knocked out.
		if (EliminationCurrentTime < 0) {
			EliminationCurrentTime = EliminationMaxTime;
			
			// Index order must match ArrayOfScriptForChosenCarAIs and ListOfChosenCarAIGameObjects
			// for indices 0 to 2, with the player at index 3.
			List<int> temp = new List<int>();
			temp.Add(PositionForCarAIAtIndex0);
			temp.Add(PositionForCarAIAtIndex1);
			temp.Add(PositionForCarAIAtIndex2);
			temp.Add(PositionForCar);
			
			// Finds the car in last place among those still racing: with 0 eliminated it looks for
			// position 4, and after 1 elimination it looks for position 3.
			int foundIndex = temp.IndexOf(4 - NumberOfCarsEliminated);
			// If the player is last, their race ends here and the elimination count is not
			// advanced.
			if (foundIndex == 3) {
				RaceFinishedForPlayer = true;
				return;
			} else if (foundIndex != 3) {
				// Flags the AI car as out, stops all of its motion so physics does not carry it
				// on, and moves it to a fixed position.
				ArrayOfScriptForChosenCarAIs[foundIndex].Eliminated = true;
				ListOfChosenCarAIGameObjects[foundIndex].transform.rigidbody.velocity = Vector3.zero;
				ListOfChosenCarAIGameObjects[foundIndex].transform.rigidbody.angularVelocity = Vector3.zero;
				ListOfChosenCarAIGameObjects[foundIndex].transform.position = new Vector3(10,2,10);
			}
			NumberOfCarsEliminated ++;
		}
		
		// The cast applies to the time before the division. For 75.46 s this gives 75, so minutes
		// 1 and seconds 15.
		EMinutes = (int)EliminationCurrentTime / 60;
		ESeconds = (int)EliminationCurrentTime % 60;
		
		// Splits the seconds into two digits: 15 gives a tens digit of 1 and a ones digit of 5.
		// Because seconds stay below 60, the tens digit stays between 0 and 5.
		ETensOfSeconds = ESeconds / 10;
		EOnesOfSeconds = ESeconds % 10;
		
		// Tenths come from the scaled time: 75.46 × 10 = 754.6, which truncates to 754, and 754 %
		// 10 = 4.
		EOneTenthOfSeconds = (int)(EliminationCurrentTime * 10);
		EOneTenthOfSeconds %= 10;
		
		// Swaps the displayed object only when a digit changes, so a frame with no change does
		// nothing. The minutes value must be a valid index into ListOfEMinutes.
		if (EMinutes != EPreviousMinutes) {
			EPreviousActiveMinutesGameObject.SetActive(false);
			ListOfEMinutes[EMinutes].gameObject.SetActive(true);
			EPreviousActiveMinutesGameObject = ListOfEMinutes[EMinutes].gameObject;
			EPreviousMinutes = EMinutes;
		}
		
		if (ETensOfSeconds != EPreviousTensOfSeconds) {
			EPreviousActiveTensOfSecondsGameObject.SetActive(false);
			ListOfETensOfSeconds[ETensOfSeconds].gameObject.SetActive(true);
			EPreviousActiveTensOfSecondsGameObject = ListOfETensOfSeconds[ETensOfSeconds].gameObject;
			EPreviousTensOfSeconds = ETensOfSeconds;
		}
		
		if (EOnesOfSeconds != EPreviousOnesOfSeconds) {
			EPreviousActiveOnesOfSecondsGameObject.SetActive(false);
			ListOfEOnesOfSeconds[EOnesOfSeconds].gameObject.SetActive(true);
			EPreviousActiveOnesOfSecondsGameObject = ListOfEOnesOfSeconds[EOnesOfSeconds].gameObject;
			EPreviousOnesOfSeconds = EOnesOfSeconds;		
		}
		
		if (EOneTenthOfSeconds != EPreviousOneTenthOfSeconds) {
			EPreviousActiveOneTenthOfSecondsGameObject.SetActive(false);
			ListOfEOneTenthOfSeconds[EOneTenthOfSeconds].gameObject.SetActive(true);
			EPreviousActiveOneTenthOfSecondsGameObject =  ListOfEOneTenthOfSeconds[EOneTenthOfSeconds].gameObject;
			EPreviousOneTenthOfSeconds = EOneTenthOfSeconds;		
		}
	}

	/// <summary>
	/// Coroutine: after the configured delay it shows an interstitial ad and then loads the scene
	/// named "Results".
	/// </summary>
	public virtual IEnumerator LoadResultsScene() {
		yield return new WaitForSeconds(WaitThisAmountOfSecondsToLoadResultsAfterRaceFinished);
		AdMobAndroid.displayInterstital();
		Application.LoadLevel("Results");
	}
	
	/// <summary>
	/// Coroutine that shows the race-over label two seconds after it is started.
	/// </summary>
	public virtual IEnumerator LoadRaceOverTexture() {
		yield return new WaitForSeconds(2);
		this.GUITextureHolderRaceOverLabel.gameObject.SetActive(true);
	}
	
    /// <summary>
    /// Lap counting on the finish-line trigger. A crossing counts as a lap only when both
    /// intermediate checkpoints were passed since the last counted lap, so going back and forth
    /// over the line adds nothing. Once the player's race is finished, every collision is ignored.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other) {
        if(LapTimeManagerScript.RaceFinishedForPlayer)
        {
            return;
        }
        if (other.tag == "Player") {
			// The first crossing is the start of lap 1, so no time is recorded. The label texture
			// index is the lap minus one, which means ArrayOfLapNumberTextures needs one entry per
			// lap up to LastLap.
			if (this.LapNumberForCar == 0) {
				this.LapNumberForCar = 1;
				this.GUITextureHolderLapNumberLabel.guiTexture.texture = this.ArrayOfLapNumberTextures[(this.LapNumberForCar - 1)];
				return;
			} else {
				if (Intermediate1IsPassedForPlayer == true && Intermediate2IsPassedForPlayer == true && this.LapNumberForCar != 0 && this.LapNumberForCar != this.LastLap) {
					// The first lap's time is the whole race time. Each later lap is the race time
					// minus all earlier laps: for example, a race time of 130 with earlier laps
					// [62] gives 68.
					if (this.LapNumberForCar == 1) {
						ListOfLapTimes.Add(this.RaceTimeForCar);
					} else {
						float time = this.RaceTimeForCar;
						foreach (float t in ListOfLapTimes) {
							time -= t;
						}
						ListOfLapTimes.Add(time);
					}
					this.LapNumberForCar ++;
					// These checkpoint flags are static and are cleared so the next lap needs both
					// checkpoints again.
					LapTimeManagerScript.Intermediate1IsPassedForPlayer = false;
					LapTimeManagerScript.Intermediate2IsPassedForPlayer = false;
					this.GUITextureHolderLapNumberLabel.guiTexture.texture = this.ArrayOfLapNumberTextures[(this.LapNumberForCar - 1)];
					
				} else if (Intermediate1IsPassedForPlayer == true && Intermediate2IsPassedForPlayer == true && this.LapNumberForCar != 0 && this.LapNumberForCar == this.LastLap) {
					float time = this.RaceTimeForCar;
					foreach (float t in ListOfLapTimes) {
						time -= t;
					}
					ListOfLapTimes.Add(time);
					this.LapNumberForCar ++;
					
					LapTimeManagerScript.RaceFinishedForPlayer = true;
				} 
				return;
			}
		} else if (other.tag == "CarAI") {
			// The AI script's IndexValueGivenAtStart selects the car's slot in
			// ArrayOfLapNumbersForCarAIs, so it must lie within that array.
			CarAIScript script = (CarAIScript)other.GetComponent(typeof(CarAIScript));
			int index = script.IndexValueGivenAtStart;
			
			// Same lap rules as for the player, using the checkpoint flags stored on the AI car's
			// own script. AI cars have no lap times recorded.
			if (this.ArrayOfLapNumbersForCarAIs[index] == 0) {
				this.ArrayOfLapNumbersForCarAIs[index] = 1;
			} else if (script.Intermediate1IsPassedForCarAI == true && script.Intermediate2IsPassedForCarAI == true && this.ArrayOfLapNumbersForCarAIs[index] != 0 && this.ArrayOfLapNumbersForCarAIs[index] != this.LastLap) {
				this.ArrayOfLapNumbersForCarAIs[index] = this.ArrayOfLapNumbersForCarAIs[index] + 1;
				script.Intermediate1IsPassedForCarAI = false;
				script.Intermediate2IsPassedForCarAI = false;
			} else if (script.Intermediate1IsPassedForCarAI == true && script.Intermediate2IsPassedForCarAI == true && this.ArrayOfLapNumbersForCarAIs[index] != 0 && this.ArrayOfLapNumbersForCarAIs[index] == this.LastLap) {
				this.ArrayOfLapNumbersForCarAIs[index] = this.ArrayOfLapNumbersForCarAIs[index] + 1;
			}
		}
	}
	
	/// <summary>
	/// In-place Fisher–Yates shuffle. Unity's integer Random.Range excludes its upper bound, so j
	/// falls in 0..i and each element can stay where it is. Arrays of length 0 or 1 are left
	/// unchanged.
	/// </summary>
	public virtual void RandomizeBuiltinIntArray(int[] arr) {
		for (int i = arr.Length - 1; i > 0; i--) {
        	int j = Random.Range(0, i + 1);
	        int tmp = arr[i];
	        arr[i] = arr[j];
	        arr[j] = tmp;
		}
	}
	
	/// <summary>
	/// Same in-place shuffle as the int version, applied to a float array.
	/// </summary>
	public virtual void RandomizeBuiltinFloatArray(float[] arr) {
		for (int i = arr.Length - 1; i > 0; i--) {
        	int j = Random.Range(0, i + 1);
	        float tmp = arr[i];
	        arr[i] = arr[j];
	        arr[j] = tmp; 
		}
	}
	
	/// <summary>
	/// Looks up the race-time digit objects by scene hierarchy path, so those paths must exist in
	/// the loaded scene. The lists are appended to and never cleared, so each holds the expected
	/// number of entries only if this method runs once.
	/// </summary>
	public virtual void InitializeRaceTimeDigits() {
		this.GUITextureRHolderMinutes = (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/Minutes")).GetComponent(typeof(GUITexture));
		this.GUITextureRHolderDoublePointFirst = (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/DoublePointFirst")).GetComponent(typeof(GUITexture));
		this.GUITextureRHolderDoublePointSecond = (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/DoublePointSecond")).GetComponent(typeof(GUITexture));
		this.GUITextureRHolderOnesOfSeconds = (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OnesOfSeconds")).GetComponent(typeof(GUITexture));
		this.GUITextureRHolderTensOfSeconds = (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/TensOfSeconds")).GetComponent(typeof(GUITexture));
		this.GUITextureRHolderOneTenthOfSeconds = (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OneTenthOfSeconds")).GetComponent(typeof(GUITexture));
		
		// Both separators between the digit groups share the same loaded texture.
		this.GUITextureRHolderDoublePointFirst.guiTexture.texture = (Texture2D)Resources.Load("Numbers/DoublePoint", typeof(Texture2D));
		this.GUITextureRHolderDoublePointSecond.guiTexture.texture = (Texture2D)Resources.Load("Numbers/DoublePoint", typeof(Texture2D));
		
		// Entry i of each digit list must be the child object named i, because the texture loop
		// further down assigns number texture i by list position.
		ListOfRMinutes.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/Minutes/0") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRMinutes.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/Minutes/1") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRMinutes.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/Minutes/2") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRMinutes.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/Minutes/3") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRMinutes.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/Minutes/4") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRMinutes.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/Minutes/5") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRMinutes.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/Minutes/6") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRMinutes.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/Minutes/7") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRMinutes.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/Minutes/8") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRMinutes.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/Minutes/9") ).GetComponent(typeof(GUITexture)) ) ;
		
		// Every digit object starts hidden so that nothing shows until the timer activates one
		// value per position.
		this.ListOfRMinutes[0].gameObject.SetActive(false);
		this.ListOfRMinutes[1].gameObject.SetActive(false);
		this.ListOfRMinutes[2].gameObject.SetActive(false);
		this.ListOfRMinutes[3].gameObject.SetActive(false);
		this.ListOfRMinutes[4].gameObject.SetActive(false);
		this.ListOfRMinutes[5].gameObject.SetActive(false);
		this.ListOfRMinutes[6].gameObject.SetActive(false);
		this.ListOfRMinutes[7].gameObject.SetActive(false);
		this.ListOfRMinutes[8].gameObject.SetActive(false);
		this.ListOfRMinutes[9].gameObject.SetActive(false);
		
		ListOfROnesOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OnesOfSeconds/0") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROnesOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OnesOfSeconds/1") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROnesOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OnesOfSeconds/2") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROnesOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OnesOfSeconds/3") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROnesOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OnesOfSeconds/4") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROnesOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OnesOfSeconds/5") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROnesOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OnesOfSeconds/6") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROnesOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OnesOfSeconds/7") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROnesOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OnesOfSeconds/8") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROnesOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OnesOfSeconds/9") ).GetComponent(typeof(GUITexture)) ) ;
		
		ListOfROnesOfSeconds[0].gameObject.SetActive(false);
		ListOfROnesOfSeconds[1].gameObject.SetActive(false);
		ListOfROnesOfSeconds[2].gameObject.SetActive(false);
		ListOfROnesOfSeconds[3].gameObject.SetActive(false);
		ListOfROnesOfSeconds[4].gameObject.SetActive(false);
		ListOfROnesOfSeconds[5].gameObject.SetActive(false);
		ListOfROnesOfSeconds[6].gameObject.SetActive(false);
		ListOfROnesOfSeconds[7].gameObject.SetActive(false);
		ListOfROnesOfSeconds[8].gameObject.SetActive(false);
		ListOfROnesOfSeconds[9].gameObject.SetActive(false);
		
		ListOfROneTenthOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OneTenthOfSeconds/0") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROneTenthOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OneTenthOfSeconds/1") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROneTenthOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OneTenthOfSeconds/2") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROneTenthOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OneTenthOfSeconds/3") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROneTenthOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OneTenthOfSeconds/4") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROneTenthOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OneTenthOfSeconds/5") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROneTenthOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OneTenthOfSeconds/6") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROneTenthOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OneTenthOfSeconds/7") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROneTenthOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OneTenthOfSeconds/8") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfROneTenthOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/OneTenthOfSeconds/9") ).GetComponent(typeof(GUITexture)) ) ;
			
		ListOfROneTenthOfSeconds[0].gameObject.SetActive(false);
		ListOfROneTenthOfSeconds[1].gameObject.SetActive(false);
		ListOfROneTenthOfSeconds[2].gameObject.SetActive(false);
		ListOfROneTenthOfSeconds[3].gameObject.SetActive(false);
		ListOfROneTenthOfSeconds[4].gameObject.SetActive(false);
		ListOfROneTenthOfSeconds[5].gameObject.SetActive(false);
		ListOfROneTenthOfSeconds[6].gameObject.SetActive(false);
		ListOfROneTenthOfSeconds[7].gameObject.SetActive(false);
		ListOfROneTenthOfSeconds[8].gameObject.SetActive(false);
		ListOfROneTenthOfSeconds[9].gameObject.SetActive(false);
		
		// Only six objects are used for tens of seconds, since that digit ranges from 0 to 5.
		ListOfRTensOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/TensOfSeconds/0") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRTensOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/TensOfSeconds/1") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRTensOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/TensOfSeconds/2") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRTensOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/TensOfSeconds/3") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRTensOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/TensOfSeconds/4") ).GetComponent(typeof(GUITexture)) ) ;
		ListOfRTensOfSeconds.Add( (GUITexture)(GameObject.Find("GUITextures/RaceTimeDigits/TensOfSeconds/5") ).GetComponent(typeof(GUITexture)) ) ;
			
		ListOfRTensOfSeconds[0].gameObject.SetActive(false);
		ListOfRTensOfSeconds[1].gameObject.SetActive(false);
		ListOfRTensOfSeconds[2].gameObject.SetActive(false);
		ListOfRTensOfSeconds[3].gameObject.SetActive(false);
		ListOfRTensOfSeconds[4].gameObject.SetActive(false);
		ListOfRTensOfSeconds[5].gameObject.SetActive(false);
		
		
		// Loads the textures for the numbers 0 to 9 from Resources in order, so list index equals
		// the digit shown.
		for ( int i = 0; i < 10; i++ ) {
			ListOfNumberTextures.Add( (Texture2D)(Resources.Load("Numbers/" + i, typeof(Texture2D)) ) );
		}
		
		// Gives each digit object the texture for its own value. The tens list receives only
		// textures 0 to 5.
		int counter = 0;
		foreach (GUITexture tex in ListOfRMinutes) {
			tex.guiTexture.texture = ListOfNumberTextures[counter];
			counter++;
		}
		counter = 0;
		foreach (GUITexture tex in ListOfROnesOfSeconds) {
			tex.guiTexture.texture = ListOfNumberTextures[counter];
			counter++;
		}
		counter = 0;
		foreach (GUITexture tex in ListOfROneTenthOfSeconds) {
			tex.guiTexture.texture = ListOfNumberTextures[counter];
			counter++;
		}
		counter = 0;
		foreach (GUITexture tex in ListOfRTensOfSeconds) {
			tex.guiTexture.texture = ListOfNumberTextures[counter];
			counter++;
		}
	}
}
