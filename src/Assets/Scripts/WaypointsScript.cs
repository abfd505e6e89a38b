using UnityEngine;
using System.Collections.Generic;

public class WaypointsScript : MonoBehaviour {
	
	static public List<Transform> ListOfWaypoints = new List<Transform>(); //The waypoints of the track, in the order of their child objects.
	
	public void Awake () {
		
		ListOfWaypoints = new List<Transform>();
		foreach(Transform Waypoint in transform)
			ListOfWaypoints.Add(Waypoint);
		
	}
}
