/*
 * Animates the rider model on the player car. The clip choice is the same as for AI bikes, except
 * that grounded speeds up to 2 stay idle. Each step the model copies the car's orientation turned
 * half a turn, then leans. On non-Android platforms the lean comes from the car's steering flags
 * and speed. On Android it comes from device tilt and ignores speed. Start overwrites the
 * multipliers and speed set in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class BikeScript : MonoBehaviour
{
    	public GameObject BikeGameObject;
    	public GameObject CarForBikeGameObject;
	public LapTimeManagerScript LapTimeManager;
	public CarScript CarForBike;
	
	public float CurrentRotation;
	public float StandaloneRotationMultiplier;
	public float AndroidRotationMultiplier;
	public float RotationSpeed;
	
	public void Awake()
	{
	        LapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
	}

	public void Start()
	{
	    	BikeGameObject.animation.Play("Idle-b");
		
	        StandaloneRotationMultiplier = 40;
	        AndroidRotationMultiplier = 60;
		RotationSpeed = .4f;
	}

	public void FixedUpdate()
	{
		if (LapTimeManager.StartingLightsAreOn == true)
			BikeGameObject.animation.Play("Idle-b");
			
		else if (LapTimeManager.StartingLightsAreOn == false)
		{
		    	// Speeds in (0, 2] keep the idle clip. A speed of exactly 0 matches no branch, so
		    	// the clip that last played keeps running.
		    	if (!CarForBike.InTheAir)
		    	if ((CarForBike.CurrentSpeed > 0) && (CarForBike.CurrentSpeed <= 2))
		        	BikeGameObject.animation.Play("Idle-b");
		    	else if (CarForBike.CurrentSpeed > 2)
		        	BikeGameObject.animation.Play("drive-nitro");
		    	else if (CarForBike.CurrentSpeed < 0)
		        	BikeGameObject.animation.Play("backwards");
		    
		    	if(CarForBike.InTheAir)
		        	BikeGameObject.animation.Play("drive-loop");
		}

		// Follow player car
	    	BikeGameObject.transform.rotation = Quaternion.Euler(CarForBikeGameObject.rigidbody.transform.eulerAngles.x, CarForBikeGameObject.rigidbody.transform.eulerAngles.y + 180, CarForBikeGameObject.rigidbody.transform.eulerAngles.z);

		// Lean to the turns for standalone version
		float newRotation = 0;
		// The lerp factor here is RotationSpeed*0.1 = 0.04, ten times slower than on Android. As
		// an example, at speed 50 the target is 40*50/200 = 10 degrees.
		if(Application.platform != RuntimePlatform.Android)
		{
			if (CarForBike.Right)
			    newRotation = StandaloneRotationMultiplier*CarForBike.CurrentSpeed/200;
			if (CarForBike.Left)
			    newRotation = -StandaloneRotationMultiplier*CarForBike.CurrentSpeed/200;
			CurrentRotation = Mathf.Lerp(CurrentRotation,newRotation,RotationSpeed*.1f);
			BikeGameObject.transform.RotateAround(BikeGameObject.transform.position, BikeGameObject.transform.forward, CurrentRotation);
		}
		
		else if (Application.platform == RuntimePlatform.Android)
		{
			// The target depends only on sideways tilt: acceleration.x of 0.5 gives 60*0.5 = 30
			// degrees. The lean closes 40% of the gap each step.
			newRotation = AndroidRotationMultiplier*Input.acceleration.x;	// Tilt = non-digital steering
			CurrentRotation = Mathf.Lerp(CurrentRotation,newRotation,RotationSpeed);
			BikeGameObject.transform.RotateAround(BikeGameObject.transform.position, BikeGameObject.transform.forward, CurrentRotation);
		}
	}
}
