/*
 * Animates the rider model that sits on an AI car. Each physics step it picks a clip from the lap
 * manager's starting-lights flag and from the car's speed and airborne state. It then copies the
 * car's orientation, turned half a turn about the vertical axis, and leans the model toward the
 * car's Left/Right steering flags. Awake looks up the manager by object name, so a
 * "LapTimeManager" object with that component must be in the scene.
 */
using System;
using UnityEngine;

[Serializable]
public class BikeAIScript : MonoBehaviour
{
    	public GameObject BikeGameObject;
    	public GameObject CarForBikeGameObject;
	public LapTimeManagerScript LapTimeManager;
	public CarAIScript CarForBike;
	
	public float CurrentRotation;
	public float RotationMultiplier;
	public float RotationSpeed;
	
	public void Awake()
	{
	        LapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
	}

	public void Start()
	{
	    	BikeGameObject.animation.Play("Idle-b");
		
	        RotationMultiplier = 40;
		RotationSpeed = .025f;
	}

	public void FixedUpdate()
	{
		if (LapTimeManager.StartingLightsAreOn == true)
			BikeGameObject.animation.Play("Idle-b");
			
		else if (LapTimeManager.StartingLightsAreOn == false)
		{
		    	// While grounded, zero or positive speed plays the forward clip and negative speed
		    	// plays the reverse clip. The airborne clip below covers the other case.
		    	if (!CarForBike.InTheAir)
		    	if (CarForBike.CurrentSpeed >= 0)
		        	BikeGameObject.animation.Play("drive-nitro");
		    	else if (CarForBike.CurrentSpeed < 0)
		        	BikeGameObject.animation.Play("backwards");
		    
		    	if(CarForBike.InTheAir)
		        	BikeGameObject.animation.Play("drive-loop");
		}

		// Follow player car
	    	BikeGameObject.transform.rotation = Quaternion.Euler(CarForBikeGameObject.rigidbody.transform.eulerAngles.x, CarForBikeGameObject.rigidbody.transform.eulerAngles.y + 180, CarForBikeGameObject.rigidbody.transform.eulerAngles.z);

		// Lean to the turns
		float newRotation = 0;
		// Left is checked after Right, so Left wins if both are set. The target lean scales with
		// speed: at speed 100 it is 40*100/200 = 20 degrees.
		if (CarForBike.Right)
		    	newRotation = RotationMultiplier*CarForBike.CurrentSpeed/200;
		if (CarForBike.Left)
		    	newRotation = -RotationMultiplier*CarForBike.CurrentSpeed/200;
		// A factor of 0.025 moves the lean only 2.5% toward the target each step, so the lean
		// eases in and out.
		CurrentRotation = Mathf.Lerp(CurrentRotation,newRotation,RotationSpeed);
	    	// The rotation was just reset from the car, so this lean is applied fresh each step
	    	// and does not build up.
	    	BikeGameObject.transform.RotateAround(BikeGameObject.transform.position, BikeGameObject.transform.forward, CurrentRotation);
	}
}
