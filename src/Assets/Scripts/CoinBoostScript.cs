/*
 * Keeps a spinning boost coin ahead of the player along the waypoint loop and turns it into boost
 * on contact. Each time VisibleDurationTime has passed since PreviousTimeVisible, Update shows the
 * coin five waypoints past CarScript.NextWaypointIndex. A trigger from an object tagged "Player"
 * hides it and, if it was visible, adds to the TouchInputScript boost bar.
 */
using UnityEngine;

public class CoinBoostScript : MonoBehaviour
{
	public TouchInputScript TouchInput;
	
	public float PreviousTimeVisible;
	public float VisibleDurationTime;
	
	public float AddValueWhenCoinPicked;
	public AudioSource CoinPickupAudioSource;
	
	public void Awake()
	{
		TouchInput = (TouchInputScript)GameObject.Find("TouchInput").GetComponent(typeof(TouchInputScript));
	}
	
	public void Start () 
	{
		// Stays hidden until the first timer expiry in Update.
		transform.gameObject.renderer.enabled = false;
	}
	
	public void Update()
	{
		transform.Rotate(-Vector3.up * 70 * Time.deltaTime);
		
		if((Time.timeSinceLevelLoad - PreviousTimeVisible) > VisibleDurationTime)
		{
			transform.gameObject.renderer.enabled = true;
			
			var NewNextWaypointIndex = CarScript.NextWaypointIndex + 5; // THE NUMBER OF WAYPOINTS AHEAD OF THE NEXT WAYPOINT, WHERE THE COIN WILL APPEAR
	
			// Wraps the index past the end of the loop, for example 20 waypoints with next 17
			// gives 22, then 2.
			if(NewNextWaypointIndex > WaypointsScript.ListOfWaypoints.Count - 1 )
				NewNextWaypointIndex = NewNextWaypointIndex - WaypointsScript.ListOfWaypoints.Count;
			
			transform.position = WaypointsScript.ListOfWaypoints[ NewNextWaypointIndex ].position; // Associate its position with the position of the Waypoint
			
			PreviousTimeVisible = Time.timeSinceLevelLoad;
		}
	}
	
	public void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Player")
		{	
			// Touching a hidden coin gives no boost, though the coin is still hidden below.
			if(transform.gameObject.renderer.enabled == true)
			{
				if(!(CoinPickupAudioSource == null))
				{
					if(PlayerPrefs.GetInt("SFX",1) != 0)
					{
						if(!CoinPickupAudioSource.isPlaying)
							CoinPickupAudioSource.Play();
					}
				}
				
				TouchInput.BoostBarAmount = TouchInput.BoostBarAmount + AddValueWhenCoinPicked;
				TouchInput.BoostLeft = true;
				
				// Caps the bar at 1 after adding the pickup value.
				if(TouchInput.BoostBarAmount >= 1)	TouchInput.BoostBarAmount = 1;
			}
			
			transform.gameObject.renderer.enabled = false;
		}
	}
}
