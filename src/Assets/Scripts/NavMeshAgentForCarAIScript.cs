using UnityEngine;

[System.Serializable]
public class NavMeshAgentForCarAIScript : MonoBehaviour 
{
	// Variables
		// NavMeshAgent fetch it from the car
		public NavMeshAgent NavMesh;
	
		public int TargetWaypointIndex;
		
		// Stores the timestamp during which waypoint was crossed last time
  		private float PreviousWaypointCrossedTimestamp;
		
		private int[] ArrayOfPoikkeamat;
		public int RandomPoikkeama;

		public int RandomPoikkeamaHorizontal;
		public int RandomPoikkeamaVertical;
		
		public int DefaultPoikkeamaHorizontal;
		public int DefaultPoikkeamaVertical;
		
		public int RandomPoikkeamanVaihtovali; // Time between random corner cutting in s
		private float PreviousTimestamp;
		
		public CarAIScript CarAIScript;
		public LapTimeManagerScript LapTimeManager;
	
		// Store waypoint crossing
		public int WaypointCrossedIndexPrevious;
		
		// If car AI is stuck
		public int CarAITroubleTimeLimit;
		
	// Methods
		// Start
		public void Start () 
		{		
			// The order matters because the grid set-up and the switching step pick these values
			// by index.
			ArrayOfPoikkeamat = new int[3];
			ArrayOfPoikkeamat[0] = -2;
			ArrayOfPoikkeamat[1] = 0;
			ArrayOfPoikkeamat[2] = 2;
		
			// Only grid positions 0 to 3 are handled; any other position keeps the Inspector
			// values.
			if (CarAIScript.PositionForCarAIInGrid == 0)
			{
				DefaultPoikkeamaHorizontal = ArrayOfPoikkeamat[2];
				RandomPoikkeamaHorizontal = DefaultPoikkeamaHorizontal;
				DefaultPoikkeamaVertical = ArrayOfPoikkeamat[1];
			}
			else if (CarAIScript.PositionForCarAIInGrid == 1)
			{
				DefaultPoikkeamaHorizontal = ArrayOfPoikkeamat[0];
				RandomPoikkeamaHorizontal = DefaultPoikkeamaHorizontal;
				DefaultPoikkeamaVertical = ArrayOfPoikkeamat[1];
			}
			else if (CarAIScript.PositionForCarAIInGrid == 2)
			{
				DefaultPoikkeamaHorizontal = ArrayOfPoikkeamat[2];
				RandomPoikkeamaHorizontal = DefaultPoikkeamaHorizontal;
				DefaultPoikkeamaVertical = ArrayOfPoikkeamat[2];
			}
			else if (CarAIScript.PositionForCarAIInGrid == 3)
			{
				DefaultPoikkeamaHorizontal = ArrayOfPoikkeamat[0];
				RandomPoikkeamaHorizontal = DefaultPoikkeamaHorizontal;
				DefaultPoikkeamaVertical = ArrayOfPoikkeamat[2];
			}
		
			// The cast truncates the float, so the interval is mostly 7, 8 or 9 seconds.
			RandomPoikkeamanVaihtovali = (int)UnityEngine.Random.Range(7.0f, 10.0f);
		
			TargetWaypointIndex = 0;
			
			// Trouble time
			CarAITroubleTimeLimit = 5;
			// The timer starts where the starting lights end, so the time spent waiting at the
			// lights does not count towards being stuck.
			PreviousWaypointCrossedTimestamp = LapTimeManager.StartingLightsAreOnDuration;
			
			// Store waypoint crossing
			WaypointCrossedIndexPrevious = -1;
		}

		// Update
		public void FixedUpdate () 
		{
			// Don't update position until laptime counting begins
			if (LapTimeManager.StartingLightsAreOn == true) return;
		
			// Check if car A.I. is stuck
			if (LapTimeManager.StartingLightsAreOn == false)
			if (Time.timeSinceLevelLoad - PreviousWaypointCrossedTimestamp > CarAITroubleTimeLimit)
			{
			// Indices wrap past the last waypoint: with 10 waypoints, NextWaypointIndex 8 gives 9
			// and 0, 9 gives 0 and 1, and any other value n gives n+1 and n+2.
			int CarAIMovingToWaypointIndexTrouble = CarAIScript.NextWaypointIndex + 1;
			int WaypointToWarpToIndex = CarAIMovingToWaypointIndexTrouble + 1;
			
			if (CarAIScript.NextWaypointIndex == WaypointsScript.ListOfWaypoints.Count-2)
			{
			CarAIMovingToWaypointIndexTrouble = WaypointsScript.ListOfWaypoints.Count-1;
			WaypointToWarpToIndex = 0;
			}
			else if (CarAIScript.NextWaypointIndex == WaypointsScript.ListOfWaypoints.Count-1)
			{
			CarAIMovingToWaypointIndexTrouble = 0;
			WaypointToWarpToIndex = 1;
			}
			
			// Warp Nav Mesh behind the actual position to avoid any obstacle
			NavMesh.transform.position = WaypointsScript.ListOfWaypoints[CarAIMovingToWaypointIndexTrouble].position;
			
			NavMesh.destination = WaypointsScript.ListOfWaypoints[WaypointToWarpToIndex].position + (WaypointsScript.ListOfWaypoints[WaypointToWarpToIndex].forward*RandomPoikkeamaHorizontal);

			// Set boolean state
			CarAIScript.CarAIIsInTrouble = true;
			
			// Restarting the timer gives the car another CarAITroubleTimeLimit seconds before the
			// next warp, instead of warping again every fixed step.
			PreviousWaypointCrossedTimestamp = Time.timeSinceLevelLoad;
		}

		// Change from "left" to "right", else if rand == 1, if default use random 0-2
		else if (Time.timeSinceLevelLoad - PreviousTimestamp > RandomPoikkeamanVaihtovali)
		{
			// The values -2 and 2 always step back to 0. From 0, one of the three values is picked
			// at random, so a side change always passes through 0.
			if (RandomPoikkeamaHorizontal == ArrayOfPoikkeamat[0]) RandomPoikkeamaHorizontal = ArrayOfPoikkeamat[1];
			else if (RandomPoikkeamaHorizontal == ArrayOfPoikkeamat[1]) RandomPoikkeamaHorizontal = ArrayOfPoikkeamat[UnityEngine.Random.Range(0, ArrayOfPoikkeamat.Length)];
			else if (RandomPoikkeamaHorizontal == ArrayOfPoikkeamat[2]) RandomPoikkeamaHorizontal = ArrayOfPoikkeamat[1];
		
			NavMesh.destination = WaypointsScript.ListOfWaypoints[TargetWaypointIndex].position + (WaypointsScript.ListOfWaypoints[TargetWaypointIndex].forward*RandomPoikkeamaHorizontal);
			PreviousTimestamp = Time.timeSinceLevelLoad;
		}
		else
		{
		NavMesh.destination = WaypointsScript.ListOfWaypoints[TargetWaypointIndex].position + (WaypointsScript.ListOfWaypoints[TargetWaypointIndex].forward*RandomPoikkeamaHorizontal);
		}
		}
				
		// Waypoint crossing event handler
		public void OnTriggerEnter(Collider other) 
		{
			// Find triggered waypoint index from the list that stores them
			Transform ColliderObject = other.gameObject.transform;
		
			int TriggeredWaypointIndex = WaypointsScript.ListOfWaypoints.IndexOf(ColliderObject);
			
			// IndexOf gives -1 for colliders that are not waypoints, and those are ignored. Only
			// crossing a waypoint other than the last one stored resets the stuck timer.
			if (TriggeredWaypointIndex != -1)
			{	
				// Check if the waypoint exists in the list
				// If it's the last checkpoint, turn target waypoint 0 to tell car to turn to it
				TargetWaypointIndex = TriggeredWaypointIndex + 1;
				
				// After the last waypoint, the target goes back to waypoint 0.
				if(TargetWaypointIndex == WaypointsScript.ListOfWaypoints.Count) TargetWaypointIndex = 0;
			
			// Add this to check that waypoint crossing has really happened 
			if ((WaypointCrossedIndexPrevious != TriggeredWaypointIndex) && (LapTimeManager.StartingLightsAreOn == false))
			PreviousWaypointCrossedTimestamp = Time.timeSinceLevelLoad;
		
			// Store what waypoint index was crossed
			WaypointCrossedIndexPrevious = TriggeredWaypointIndex;
			}
			}
}
