/*
 * Drives the race screen each frame for the player's car: a start-light countdown keyed to whole
 * seconds since the level loaded, then the race clock, fastest-lap digits, positions, AI speed
 * adjustment and corner warning signs, and at the finish a slowdown of time plus the results
 * coroutines. StartingLightsAreOn and RaceFinishedForPlayer split Update into these three phases.
 * StartTimeAfterLights, set when the lights end, is the zero point of the race clock.
 * CalculatePositionForCar fills ArrayOfCarIsAheadCarAIs, which the two speed-adjusting methods
 * then read, so it runs before them each frame. The digit displays swap one active GameObject per
 * digit and keep the last shown value and object in fields.
 */
using System;
using System.Linq;
using UnityEngine;

public partial class LapTimeManagerScript : MonoBehaviour
{
	/// <summary>
	/// Runs once per frame in three phases: the light countdown, the racing updates (only after the
	/// lights are off and before the player finishes), and the finish handling.
	/// </summary>
	public virtual void Update()
	{
		if (StartingLightsAreOn)
		{
			// Truncation turns the elapsed float into a whole second, so 2.7 s selects case 2.
			// Before 1 s, and from 5 s on, no case matches and nothing happens.
			var timeSinceLevelLoadInt = (int) Time.timeSinceLevelLoad;
			switch (timeSinceLevelLoadInt)
			{
				case 1:
					// The activeInHierarchy guard makes each number appear, and its sound play,
					// once per second instead of on every frame of that second.
					if (!ListOfStartingLightNumbers[0].gameObject.activeInHierarchy)
					{
						ListOfStartingLightNumbers[0].gameObject.SetActive(true);
						// The sound plays only when the "SFX" preference is nonzero (default 1)
						// and an AudioSource is assigned.
						if ((PlayerPrefs.GetInt("SFX", 1) != 0) && AudioSourceStartNumberSound != null)
						{
							AudioSourceStartNumberSound.Play();
						}
					}
					break;
				case 2:
					if (!ListOfStartingLightNumbers[1].gameObject.activeInHierarchy)
					{
						// Hides the number from the previous second so only one light number is
						// visible at a time.
						ListOfStartingLightNumbers[0].gameObject.SetActive(false);
						ListOfStartingLightNumbers[1].gameObject.SetActive(true);
						if ((PlayerPrefs.GetInt("SFX", 1) != 0) && AudioSourceStartNumberSound != null)
						{
							AudioSourceStartNumberSound.Play();
						}
					}
					break;
				case 3:
					if (!ListOfStartingLightNumbers[2].gameObject.activeInHierarchy)
					{
						ListOfStartingLightNumbers[1].gameObject.SetActive(false);
						ListOfStartingLightNumbers[2].gameObject.SetActive(true);
						if ((PlayerPrefs.GetInt("SFX", 1) != 0) && AudioSourceStartNumberSound != null)
						{
							AudioSourceStartNumberSound.Play();
						}
					}
					break;
				case 4:
					// Inside case 4 the elapsed time is at least 4.0, so the lights end once it
					// passes StartingLightsAreOnDuration. With a duration of 4.5, light 3 shows
					// from 4.0 s to 4.5 s and the race starts at about 4.5 s. The switch has no
					// case past 4, so this ending depends on the duration falling before 5 s.
					if ((Time.timeSinceLevelLoad < 4) || Time.timeSinceLevelLoad > StartingLightsAreOnDuration)
					{
						ListOfStartingLightNumbers[3].gameObject.SetActive(false);
						StartingLightsAreOn = false;
						// Records when the race clock starts. UpdateRaceTimeDigits subtracts this
						// from the level time, so the displayed time starts near zero.
						StartTimeAfterLights = Time.timeSinceLevelLoad;
					}
					else
					{
						if (!ListOfStartingLightNumbers[3].gameObject.activeInHierarchy)
						{
							ListOfStartingLightNumbers[2].gameObject.SetActive(false);
							ListOfStartingLightNumbers[3].gameObject.SetActive(true);
							// The final light uses its own sound source rather than the number
							// sound used for lights 0 to 2.
							if ((PlayerPrefs.GetInt("SFX", 1) != 0) && AudioSourceStartNumberGoSound != null)
							{
								AudioSourceStartNumberGoSound.Play();
							}
						}
					}
					break;
			}
		}
		// Racing logic runs only between the end of the lights and the player's finish. Before the
		// lights end, StartTimeAfterLights is not yet set for this race.
		if (StartingLightsAreOn == false && RaceFinishedForPlayer == false)
		{
			UpdateRaceTimeDigits();
			// Normal mode tracks fastest lap, positions and AI speed. Time trial only tracks
			// fastest lap. Elimination shows its own timer in place of the fastest lap and keeps
			// the position and AI speed logic.
			if (RaceMode == RaceModeType.Normal)
			{
				UpdateFastestLapTimeDigits();
				// Must run before the two speed methods, because it refreshes the ahead flags they
				// read.
				CalculatePositionForCar();
				IfComputerCarIsTooFarAheadSlowItDown();
				IfComputerCarIsTooFarBehindSpeedItUp();
			}
			else if (RaceMode == RaceModeType.TimeTrial)
			{
				UpdateFastestLapTimeDigits();
			}
			else if (RaceMode == RaceModeType.Elimination)
			{
				UpdateEliminationTimerDigits();
				CalculatePositionForCar();
				IfComputerCarIsTooFarAheadSlowItDown();
				IfComputerCarIsTooFarBehindSpeedItUp();
			}
			// Each track lists the player's next-waypoint indices that come before a hard corner,
			// with the texture for its direction. While the index matches, the sign is re-enabled
			// and its start time refreshed every frame. The sign's timeout therefore counts only
			// from the moment the car moves on to the next waypoint. Track 4 has no entries.
			if (ChosenTrackNumber == 0)
			{
				if (CarScript.NextWaypointIndex == 0)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 3)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 8)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 13)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 19)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 23)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 26)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 34)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 40)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 46)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 49)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 60)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
			}
			else if (ChosenTrackNumber == 1)
			{
				if (CarScript.NextWaypointIndex == 3)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 11)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 14)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 18)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 31)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 39)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 51)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 60)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 65)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 70)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
			}
			else if (ChosenTrackNumber == 2)
			{
				if (CarScript.NextWaypointIndex == 7)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 11)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 20)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 34)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 42)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 49)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 53)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 62)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 70)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 86)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
			}
			else if (ChosenTrackNumber == 3)
			{
				if (CarScript.NextWaypointIndex == 1)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 12)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 21)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 34)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 42)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 46)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 52)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 56)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 68)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 76)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 80)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 93)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardRight;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
				else if (CarScript.NextWaypointIndex == 96)
				{
					GUITextureHolderCornerWarningSign.enabled = true;
					GUITextureHolderCornerWarningSign.texture = CornerHardLeft;
					WarningSignShowingStartTime = Time.timeSinceLevelLoad;
				}
			}
			else if (ChosenTrackNumber == 4)
			{
			}
			// Hides the sign once it has gone longer than DurationForCornerWarningSign without a
			// refresh. For example, with a duration of 2 and the last matching frame at 30.0 s,
			// the sign hides on the first frame after 32.0 s.
			if ((Time.timeSinceLevelLoad - WarningSignShowingStartTime) > DurationForCornerWarningSign)
			{
				GUITextureHolderCornerWarningSign.enabled = false;
			}
		}
		// Runs on every frame after the player finishes. The racing branch above no longer runs
		// from then on.
		if (RaceFinishedForPlayer == true)
		{
			// Each frame moves timeScale a deltaTime fraction of the way toward 0.8. For example,
			// from 1.0 with a deltaTime of 0.02 it becomes 0.996. Because deltaTime is itself
			// scaled, the approach slows as timeScale drops.
			Time.timeScale = Mathf.Lerp(Time.timeScale, 0.8f, Time.deltaTime);
			if (LoadResultsSceneCalled == false)
			{
				// The flag is set before the coroutines start, so they and the result snapshot
				// happen only once even though this block is reached every frame.
				LoadResultsSceneCalled = true;
				StartCoroutine(LoadResultsScene());
				StartCoroutine(LoadRaceOverTexture());
				// Saves the last position and race time calculated by the racing branch, because
				// those values are no longer updated after the finish.
				ResultsPosition = PositionForCar;
				ResultsRaceTime = RaceTimeForCar;
				// Redraws the fastest-lap digits one last time, because the racing branch that
				// normally does this stopped running at the finish.
				if (RaceMode == RaceModeType.Normal)
				{
					UpdateFastestLapTimeDigits();
				}
				else if (RaceMode == RaceModeType.TimeTrial)
				{
					UpdateFastestLapTimeDigits();
				}
				else if (RaceMode == RaceModeType.Elimination)
				{
				}
			}
		}
	}

	/// <summary>
	/// Caps each AI car that is ahead of the player. An ahead flag of false means the AI holds a
	/// strictly better position. When its next-waypoint index differs from the player's by 2 or
	/// more, its velocity limit drops to 25% of its default; otherwise the default is restored. For
	/// example, AI at waypoint 10 and player at 7 gives a gap of 3, so the limit becomes default ×
	/// 0.25. The gap compares waypoint indices only, not laps.
	/// </summary>
	public virtual void IfComputerCarIsTooFarAheadSlowItDown()
	{
		int indexNumber;
		var i = 0;
		var howManyWaypointsApartBeforeSlowingDown = 2;
		var percentageToSlowDown = 0.25f;
		// The loop length comes from the flag array but indexes ArrayOfScriptForChosenCarAIs as
		// well, so that array needs at least as many entries.
		for (i = 0; i < ArrayOfCarIsAheadCarAIs.Length; i++)
		{
			if (!ArrayOfCarIsAheadCarAIs[i])
			{
				indexNumber = Mathf.Abs(ArrayOfScriptForChosenCarAIs[i].NextWaypointIndex - CarScript.NextWaypointIndex);
				if (indexNumber >= howManyWaypointsApartBeforeSlowingDown)
				{
					ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiter = ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiterDefault * percentageToSlowDown;
				}
				else
				{
					ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiter = ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiterDefault;
				}
			}
		}
	}

	/// <summary>
	/// Helps each AI car that is level with or behind the player (flag true). With a waypoint-index
	/// gap of 2 or more, it raises the velocity limit to 1.5 × default and sets
	/// IsChasingPlayerCarFarBehind. Otherwise both return to normal. The flags split the AI cars,
	/// so each one is handled by only one of these two methods per frame.
	/// </summary>
	public virtual void IfComputerCarIsTooFarBehindSpeedItUp()
	{
		int indexNumber;
		var i = 0;
		var howManyWaypointsApartBeforeSpeedingUp = 2;
		var percentageToSpeedUp = 1.5f;
		for (i = 0; i < ArrayOfCarIsAheadCarAIs.Length; i++)
		{
			if (ArrayOfCarIsAheadCarAIs[i])
			{
				indexNumber = Mathf.Abs(ArrayOfScriptForChosenCarAIs[i].NextWaypointIndex - CarScript.NextWaypointIndex);
				if (indexNumber >= howManyWaypointsApartBeforeSpeedingUp)
				{
					ArrayOfScriptForChosenCarAIs[i].IsChasingPlayerCarFarBehind = true;
					ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiter = ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiterDefault * percentageToSpeedUp;
				}
				else
				{
					ArrayOfScriptForChosenCarAIs[i].IsChasingPlayerCarFarBehind = false;
					ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiter = ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiterDefault;
				}
			}
		}
	}

	/// <summary>
	/// Ranks exactly four cars, with AIs at indices 0 to 2 and the player at 3. Each pair is
	/// compared by lap count, then next-waypoint index (higher is further along), then distance to
	/// that waypoint (smaller is ahead). Every car starts at position 4 and moves up one place for
	/// each rival it beats. Cars that tie on all three values beat neither rival, so they share a
	/// position.
	/// </summary>
	public virtual void CalculatePositionForCar()
	{
		int[] laps = new int[4];
		int[] nextWaypointIndex = new int[4];
		int[] distanceToNextWaypoint = new int[4];
		laps[0] = ArrayOfLapNumbersForCarAIs[0];
		laps[1] = ArrayOfLapNumbersForCarAIs[1];
		laps[2] = ArrayOfLapNumbersForCarAIs[2];
		laps[3] = LapNumberForCar;
		nextWaypointIndex[0] = ArrayOfScriptForChosenCarAIs[0].NextWaypointIndex;
		nextWaypointIndex[1] = ArrayOfScriptForChosenCarAIs[1].NextWaypointIndex;
		nextWaypointIndex[2] = ArrayOfScriptForChosenCarAIs[2].NextWaypointIndex;
		nextWaypointIndex[3] = CarScript.NextWaypointIndex;
		// Distances are truncated to whole units, so cars within the same unit of distance to the
		// same waypoint on the same lap tie.
		distanceToNextWaypoint[0] = (int) ArrayOfScriptForChosenCarAIs[0].DistanceToTheNextWaypoint;
		distanceToNextWaypoint[1] = (int) ArrayOfScriptForChosenCarAIs[1].DistanceToTheNextWaypoint;
		distanceToNextWaypoint[2] = (int) ArrayOfScriptForChosenCarAIs[2].DistanceToTheNextWaypoint;
		distanceToNextWaypoint[3] = (int) ScriptForCar.DistanceToTheNextWaypoint;
		// Each Vector3 holds the three 0/1 results of one car against its three rivals. j counts
		// rivals, skipping the car itself, so it runs from 0 to 2.
		Vector3[] comparisonResults = new Vector3[4];
		int[] positions = new int[4];
		for (int i = 0; i < 4; i++)
		{
			int j = 0;
			for (var k = 0; k < 4; k++)
			{
				if (k == i)
				{
					continue;
				}
				if (laps[i] == laps[k])
				{
					if (nextWaypointIndex[i] == nextWaypointIndex[k])
					{
						if (distanceToNextWaypoint[i] < distanceToNextWaypoint[k])
						{
							comparisonResults[i][j] = 1;
						}
						else
						{
							comparisonResults[i][j] = 0;
						}
					}
					else if (nextWaypointIndex[i] > nextWaypointIndex[k])
					{
						comparisonResults[i][j] = 1;
					}
					else if (nextWaypointIndex[i] < nextWaypointIndex[k])
					{
						comparisonResults[i][j] = 0;
					}
				}
				else if (laps[i] > laps[k])
				{
					comparisonResults[i][j] = 1;
				}
				else if (laps[i] < laps[k])
				{
					comparisonResults[i][j] = 0;
				}
				j++;
			}
			// Example: laps [2,2,1,2], waypoints [10,12,30,12], distances [5,8,1,3]. The player
			// beats car 0 (waypoint 12 > 10), car 1 (distance 3 < 8) and car 2 (lap 2 > 1), so 4 −
			// 3 = 1st. Car 1 beats cars 0 and 2 and comes 2nd, car 0 comes 3rd and car 2 comes
			// 4th.
			positions[i] = 4;
			for (var l = 0; l < 3; l++)
			{
				if (comparisonResults[i][l] == 1)
				{
					positions[i] = positions[i] - 1;
				}
			}
		}
		PositionForCarAIAtIndex0 = positions[0];
		PositionForCarAIAtIndex1 = positions[1];
		PositionForCarAIAtIndex2 = positions[2];
		PositionForCar = positions[3];
		// A flag is false only when the AI's position number is strictly smaller, meaning the AI
		// ranks better. A shared position counts as the player being ahead.
		if (PositionForCarAIAtIndex0 < PositionForCar)
		{
			ArrayOfCarIsAheadCarAIs[0] = false;
		}
		else
		{
			ArrayOfCarIsAheadCarAIs[0] = true;
		}
		if (PositionForCarAIAtIndex1 < PositionForCar)
		{
			ArrayOfCarIsAheadCarAIs[1] = false;
		}
		else
		{
			ArrayOfCarIsAheadCarAIs[1] = true;
		}
		if (PositionForCarAIAtIndex2 < PositionForCar)
		{
			ArrayOfCarIsAheadCarAIs[2] = false;
		}
		else
		{
			ArrayOfCarIsAheadCarAIs[2] = true;
		}
		// The position label texture changes only when the rank changes. Positions 1 to 4 map to
		// ListOfPositionTextures indices 0 to 3.
		if (PositionForCar != PreviousPositionForCar)
		{
			GUITextureHolderPositionLabel.guiTexture.texture = ListOfPositionTextures[PositionForCar - 1];
			PreviousPositionForCar = PositionForCar;
		}
	}

	/// <summary>
	/// Converts the time since the lights ended into four single-digit displays, M:ST.t. For
	/// example, 125.37 s gives minutes 2, seconds 5 (tens 0, ones 5) and tenths (int)1253.7 % 10 =
	/// 3, shown as 2:05.3. Minutes stop at 9 so the index stays within ten digit objects, while the
	/// seconds keep cycling.
	/// </summary>
	public virtual void UpdateRaceTimeDigits()
	{
		RaceTimeForCar = Time.timeSinceLevelLoad - StartTimeAfterLights;
		RMinutes = Mathf.Min((int) (RaceTimeForCar / 60), 9);
		RSeconds = (int) (RaceTimeForCar % 60);
		RTensOfSeconds = RSeconds / 10;
		ROnesOfSeconds = RSeconds % 10;
		ROneTenthOfSeconds = (int) (RaceTimeForCar * 10);
		ROneTenthOfSeconds %= 10; // called modulus, returns the remainder of a division operation
		// Each digit swaps objects only when its value changes: it hides the object shown before
		// and activates the new one. This needs the RPreviousActive*GameObject fields to hold a
		// valid object before the first change.
		if (RMinutes != RPreviousMinutes)
		{
			RPreviousActiveMinutesGameObject.SetActive(false);
			ListOfRMinutes[RMinutes].gameObject.SetActive(true);
			RPreviousActiveMinutesGameObject = ListOfRMinutes[RMinutes].gameObject;
			RPreviousMinutes = RMinutes;
		}
		if (RTensOfSeconds != RPreviousTensOfSeconds)
		{
			RPreviousActiveTensOfSecondsGameObject.SetActive(false);
			ListOfRTensOfSeconds[RTensOfSeconds].gameObject.SetActive(true);
			RPreviousActiveTensOfSecondsGameObject = ListOfRTensOfSeconds[RTensOfSeconds].gameObject;
			RPreviousTensOfSeconds = RTensOfSeconds;
		}
		if (ROnesOfSeconds != RPreviousOnesOfSeconds)
		{
			RPreviousActiveOnesOfSecondsGameObject.SetActive(false);
			ListOfROnesOfSeconds[ROnesOfSeconds].gameObject.SetActive(true);
			RPreviousActiveOnesOfSecondsGameObject = ListOfROnesOfSeconds[ROnesOfSeconds].gameObject;
			RPreviousOnesOfSeconds = ROnesOfSeconds;
		}
		if (ROneTenthOfSeconds != RPreviousOneTenthOfSeconds)
		{
			RPreviousActiveOneTenthOfSecondsGameObject.SetActive(false);
			ListOfROneTenthOfSeconds[ROneTenthOfSeconds].gameObject.SetActive(true);
			RPreviousActiveOneTenthOfSecondsGameObject = ListOfROneTenthOfSeconds[ROneTenthOfSeconds].gameObject;
			RPreviousOneTenthOfSeconds = ROneTenthOfSeconds;
		}
	}

	/// <summary>
	/// Shows the smallest recorded lap time using the same digit scheme as the race clock, with 0
	/// when no lap has been recorded. For example, laps of 71.8 and 68.25 give 68.25, shown as
	/// 1:08.2.
	/// </summary>
	public virtual void UpdateFastestLapTimeDigits()
	{
		// The empty check matters because LINQ's Min throws on an empty sequence of numbers.
		if (ListOfLapTimes.Count <= 0)
		{
			FastestLapTime = 0;
		}
		else
		{
			FastestLapTime = ListOfLapTimes.Min();
		}
		// Returns early when the fastest time has not changed since the last call, so the digit
		// objects are left alone on most frames.
		if (PreviousFastestLapTime == FastestLapTime)
		{
			return;
		}
		PreviousFastestLapTime = FastestLapTime;
		FMinutes = Mathf.Min((int) (FastestLapTime / 60), 9);
		FSeconds = (int) (FastestLapTime % 60);
		FTensOfSeconds = FSeconds / 10;
		FOnesOfSeconds = FSeconds % 10;
		FOneTenthOfSeconds = (int) (FastestLapTime * 10);
		FOneTenthOfSeconds %= 10;
		if (FMinutes != FPreviousMinutes)
		{
			FPreviousActiveMinutesGameObject.SetActive(false);
			ListOfFMinutes[FMinutes].gameObject.SetActive(true);
			FPreviousActiveMinutesGameObject = ListOfFMinutes[FMinutes].gameObject;
			FPreviousMinutes = FMinutes;
		}
		if (FTensOfSeconds != FPreviousTensOfSeconds)
		{
			FPreviousActiveTensOfSecondsGameObject.SetActive(false);
			ListOfFTensOfSeconds[FTensOfSeconds].gameObject.SetActive(true);
			FPreviousActiveTensOfSecondsGameObject = ListOfFTensOfSeconds[FTensOfSeconds].gameObject;
			FPreviousTensOfSeconds = FTensOfSeconds;
		}
		if (FOnesOfSeconds != FPreviousOnesOfSeconds)
		{
			FPreviousActiveOnesOfSecondsGameObject.SetActive(false);
			ListOfFOnesOfSeconds[FOnesOfSeconds].gameObject.SetActive(true);
			FPreviousActiveOnesOfSecondsGameObject = ListOfFOnesOfSeconds[FOnesOfSeconds].gameObject;
			FPreviousOnesOfSeconds = FOnesOfSeconds;
		}
		if (FOneTenthOfSeconds != FPreviousOneTenthOfSeconds)
		{
			FPreviousActiveOneTenthOfSecondsGameObject.SetActive(false);
			ListOfFOneTenthOfSeconds[FOneTenthOfSeconds].gameObject.SetActive(true);
			FPreviousActiveOneTenthOfSecondsGameObject = ListOfFOneTenthOfSeconds[FOneTenthOfSeconds].gameObject;
			FPreviousOneTenthOfSeconds = FOneTenthOfSeconds;
		}
	}
}
