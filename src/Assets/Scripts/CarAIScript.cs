/*
 * Drives an opponent car toward a NavMeshAgent object that serves as a moving steering target.
 * Update works out the unit direction to that object and the distance to the next waypoint. When
 * the trouble flag is set, Update teleports the car back to that waypoint. FixedUpdate fully
 * brakes an eliminated car and holds the front brakes while the starting lights are on. Otherwise
 * it measures speed, sets drag from squared velocity, matches the agent's speed to the car's,
 * applies full motor torque, dodges nearby cars found by side raycasts or else steers toward the
 * agent, and makes the wheels heavier on terrain. OnTriggerEnter advances through the static
 * WaypointsScript.ListOfWaypoints, wrapping at the end.
 */
using System;
using UnityEngine;

[Serializable]
public class CarAIScript : MonoBehaviour
{
	public LapTimeManagerScript LapTimeManager;
    	public GameObject ThisCarAIObject;
	public GameObject NavMeshAgentGameObject;
	public NavMeshAgent NavMeshAgentForCarAI;
	public NavMeshAgentForCarAIScript NavMeshAgentScript;
	public WheelCollider WheelColliderFL;
	public WheelCollider WheelColliderFR;
	public WheelCollider WheelColliderRL;
	public WheelCollider WheelColliderRR;
	public ParticleEmitter WheelDustRCenter;
	public ParticleEmitter WheelDustRL;
	public ParticleEmitter WheelDustRR;
	
	public float CurrentSpeed;
	
	private bool IsBraking;
	private float MaxBrakeTorque;
	public float TurningAmount;
	public float MotorTorque;

	private float CenterOfMassX;
	private float CenterOfMassY;
	private float CenterOfMassZ;
	
	/// <summary>
	/// Holds the squared speed from sqrMagnitude, not the speed itself.
	/// </summary>
	private float Velocity;

	public float WheelColliderFLSidewaysFrictionStiffness;
	public float WheelColliderFRSidewaysFrictionStiffness;
	public float WheelColliderRLSidewaysFrictionStiffness;
	public float WheelColliderRRSidewaysFrictionStiffness;
	
	private float WheelColliderFLSuspensionDistance;
	private float WheelColliderFRSuspensionDistance;
	private float WheelColliderRLSuspensionDistance;
	private float WheelColliderRRSuspensionDistance;
	
	private bool Up;	
	private bool Down;
	
	public bool Left;
	public bool Right;
	
	private float meshWidth;
	private float meshLength;

	/// <summary>
	/// This is the divisor for drag, so drag = speed²/limiter. At 20 m/s with a limiter of 400,
	/// drag is 1.
	/// </summary>
	public float RigidbodyVelocityLimiter;
	/// <summary>
	/// This is the unit direction from the car to the agent object, recomputed every Update.
	/// </summary>
	private Vector3 TargetDir;		// To prevent from lagging
	public float RigidbodyVelocityLimiterDefault;
	
	/// <summary>
	/// This indexes WaypointsScript.ListOfWaypoints and wraps back to 0 after the last entry.
	/// </summary>
	public int NextWaypointIndex;
	public Transform TransformOfTheNextWaypoint;
	public float DistanceToTheNextWaypoint;
	/// <summary>
	/// When set, the next Update teleports the car to the next waypoint and clears the flag.
	/// </summary>
	public bool CarAIIsInTrouble;
	
	public bool Intermediate1IsPassedForCarAI;
	public bool Intermediate2IsPassedForCarAI;
	
	public int IndexValueGivenAtStart;
	public int PositionForCarAIInGrid;
	
	public float PreviousTimeSpeedChanged;
	public float SpeedChangeTimeLimit;

	public bool IsChasingPlayerCarFarBehind;
	public bool CarAIIsOnTerrain;
	
	/// <summary>
	/// While true, Update does nothing, and FixedUpdate removes motor torque and brakes all four
	/// wheels.
	/// </summary>
	public bool Eliminated;
	
	public int AmountOfBrakeTorqueToLimitSpeed;
	
	/// <summary>
	/// Start captures the wheel masses so that leaving terrain can restore them exactly.
	/// </summary>
	private float WheelColliderFrontMassDefault;
	private float WheelColliderRearMassDefault;
	private float TerrainSpeedDecrementMultiplier;
	
	/// <summary>
	/// Read by BikeAIScript to choose the airborne clip.
	/// </summary>
	public bool InTheAir;
	
	public void Awake()
	{
	        LapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
	}

	public void Start()
	{
	    	meshWidth = ThisCarAIObject.collider.bounds.size.x;
	    	meshLength = ThisCarAIObject.collider.bounds.size.y;
	    
		CenterOfMassX = 0;
		CenterOfMassY = -0.5f;
		CenterOfMassZ = 0;
	    	
		// centerOfMass is in local space, so the mass sits 0.5 units below the car's origin.
		rigidbody.centerOfMass = new Vector3(CenterOfMassX, CenterOfMassY, CenterOfMassZ);
		
		MaxBrakeTorque = 50;

	    	TerrainSpeedDecrementMultiplier = 1.5f;
	    	WheelColliderFrontMassDefault = WheelColliderFL.mass;
	    	WheelColliderRearMassDefault = WheelColliderRL.mass;
		
		RigidbodyVelocityLimiter = RigidbodyVelocityLimiterDefault;

		
		// Without this, the car-ai doesn't drive well
		WheelFrictionCurve frictionFL = WheelColliderFL.sidewaysFriction;
		// WheelFrictionCurve is a struct, so it has to be copied, changed and assigned back.
		// Changing the copy alone leaves the collider as it was.
		frictionFL.stiffness = WheelColliderFLSidewaysFrictionStiffness;
	    	WheelColliderFL.sidewaysFriction = frictionFL;

		WheelFrictionCurve frictionFR = WheelColliderFR.sidewaysFriction;
		frictionFR.stiffness = WheelColliderFRSidewaysFrictionStiffness;
	    	WheelColliderFR.sidewaysFriction = frictionFR;
		
		WheelFrictionCurve frictionRL = WheelColliderRL.sidewaysFriction;
		frictionRL.stiffness = WheelColliderRLSidewaysFrictionStiffness;
	    	WheelColliderRL.sidewaysFriction = frictionRL;
		
		WheelFrictionCurve frictionRR = WheelColliderRR.sidewaysFriction;
		frictionRR.stiffness = WheelColliderRRSidewaysFrictionStiffness;
	    	WheelColliderRR.sidewaysFriction = frictionRR;
		
	    	NextWaypointIndex = 0;
	    	// The waypoint list must already hold at least one entry, or this index fails.
	    	TransformOfTheNextWaypoint = WaypointsScript.ListOfWaypoints[NextWaypointIndex];

		NavMeshAgentGameObject.SetActive(true); // For Start action for NavMeshAgent, which happens to start directly on Awake for car AI
		
		// A HACK for detecting when the Car AI goes behind the block. Not perfect nor the way to do it, but it won't cause too much harm either
	    	NavMeshAgentForCarAI.transform.position = transform.position + transform.forward*20;

	    	// The integer overload excludes its maximum, so the result is 2, 3 or 4.
	    	SpeedChangeTimeLimit = UnityEngine.Random.Range(2, 5);
	    	
	    	AmountOfBrakeTorqueToLimitSpeed = 10;
	}
	
	public void Update()
	{
		if (Eliminated == true)
			return;

		// Some maths
	    	TargetDir = NavMeshAgentForCarAI.transform.position - transform.position;
	    	// Normalising keeps the later cross and dot products within [-1, 1].
	    	TargetDir = TargetDir.normalized;
	    
	    	DistanceToTheNextWaypoint = (TransformOfTheNextWaypoint.position - transform.position).magnitude;
	   
	   	if (CarAIIsInTrouble == true)
	   	{
		    	// When in trouble, get back
		    	transform.position = TransformOfTheNextWaypoint.position + Vector3.forward*NavMeshAgentScript.DefaultPoikkeamaHorizontal + -Vector3.right*NavMeshAgentScript.DefaultPoikkeamaVertical * 2;
		    	// This turns the car so that its local right axis points opposite the waypoint's
		    	// forward.
		    	transform.rotation = Quaternion.FromToRotation(Vector3.right, -TransformOfTheNextWaypoint.transform.forward);
		    
		    	// Clearing both velocities stops the car carrying its old momentum through the
		    	// teleport.
		    	transform.rigidbody.velocity = Vector3.zero;
		    	transform.rigidbody.angularVelocity = Vector3.zero;
		    
		    	CarAIIsInTrouble = false;
		}
	}
	
	public void OnDrawGizmos()
	{
	}
	
	public void FixedUpdate()
    {
		if (Eliminated == true)
		{
		    	WheelColliderFL.motorTorque = 0;
		    	WheelColliderFR.motorTorque = 0;
		    
		    	WheelColliderRL.motorTorque = 0;
		    	WheelColliderRR.motorTorque = 0;
		    
			// Motor torque is already zero, so full brake on every wheel holds an eliminated car
			// still.
			WheelColliderFL.brakeTorque = MaxBrakeTorque;
		    	WheelColliderFR.brakeTorque = MaxBrakeTorque;
			
			WheelColliderRL.brakeTorque = MaxBrakeTorque;
			WheelColliderRR.brakeTorque = MaxBrakeTorque;
		}
		
		else if (LapTimeManager.StartingLightsAreOn == true)
		{
			// Only the front wheels are braked here, and the rear brake torque is left unchanged.
			WheelColliderFL.brakeTorque = MaxBrakeTorque;
		    	WheelColliderFR.brakeTorque = MaxBrakeTorque;
		}
		
		else
		{
		    	// Release the brakes if any
			WheelColliderFL.brakeTorque = 0;
			WheelColliderFR.brakeTorque = 0;
		    
		    	// Get current speed
		    	CurrentSpeed = 2 * Mathf.PI * WheelColliderFL.radius * (WheelColliderFL.rpm * 60 / 1000) * 1.6f;
		    	// CurrentSpeed above comes from front-left wheel rpm: a radius of 0.4 at 500 rpm
		    	// gives 2π·0.4·30·1.6 ≈ 120.6. From Velocity, drag grows with speed squared, and
		    	// the agent's speed is set to √Velocity, the car's own speed, so the target moves
		    	// at the car's pace.
		    	Velocity = rigidbody.velocity.sqrMagnitude;
		    	
		    	// Limit cars velocity
		    	rigidbody.drag = Velocity/RigidbodyVelocityLimiter;
		    
		    	// Adjust car AI driving speed according to our speed (well, based on our drag, haha)
		    	NavMeshAgentForCarAI.speed = Mathf.Sqrt(Velocity);
    	    
		    	// Up is forced true every step, so full MotorTorque reaches all four wheels
		    	// whenever the race is running.
		    	Up = true;
		    	
		    	if (Up)
		        {
		        	WheelColliderFL.motorTorque = MotorTorque;
		        	WheelColliderFR.motorTorque = MotorTorque;
		        
		        	WheelColliderRL.motorTorque = MotorTorque;
		        	WheelColliderRR.motorTorque = MotorTorque;
		    	}
		    
			// Avoid by steering
		    	float rayLength = 1.5f;
		    	RaycastHit hit = new RaycastHit();
		    
		    	// Four short rays are tried in order: front-left, front-right, centre-left,
		    	// centre-right. Only the first ray that hits anything is handled. A Player or
		    	// CarAI within 1.5 units eases the front wheels to half TurningAmount away from
		    	// it, at a rate of deltaTime per step. If that first hit is some other object,
		    	// steering keeps its last value and waypoint steering is skipped this step.
		    	if (Physics.Raycast(transform.position + transform.forward*meshWidth, -transform.right*5, out hit, rayLength))
		    	{
		        	if (hit.collider.tag == "Player" || hit.collider.tag == "CarAI")
		        	{
			        	WheelColliderFL.steerAngle = Mathf.Lerp(WheelColliderFL.steerAngle, TurningAmount/2, Time.deltaTime);
			        	WheelColliderFR.steerAngle = Mathf.Lerp(WheelColliderFR.steerAngle, TurningAmount/2, Time.deltaTime);
			        }
		    	}

		    	else if (Physics.Raycast(transform.position + transform.forward*meshWidth, transform.right*5, out hit, rayLength))
		    	{
		        	if (hit.collider.tag == "Player" || hit.collider.tag == "CarAI")
		        	{
			       		WheelColliderFL.steerAngle = Mathf.Lerp(WheelColliderFL.steerAngle, -TurningAmount/2, Time.deltaTime);
			        	WheelColliderFR.steerAngle = Mathf.Lerp(WheelColliderFR.steerAngle, -TurningAmount/2, Time.deltaTime);
			        }
		    	}

		    	else if (Physics.Raycast(transform.position, -transform.right*5, out hit, rayLength))
		    	{
		        	if (hit.collider.tag == "Player" || hit.collider.tag == "CarAI")
		        	{
			        	WheelColliderFL.steerAngle = Mathf.Lerp(WheelColliderFL.steerAngle, TurningAmount/2, Time.deltaTime);
			        	WheelColliderFR.steerAngle = Mathf.Lerp(WheelColliderFR.steerAngle, TurningAmount/2, Time.deltaTime);
			        }
		    	}

		    	else if (Physics.Raycast(transform.position, transform.right*5, out hit, rayLength))
		    	{
		        	if (hit.collider.tag == "Player" || hit.collider.tag == "CarAI")
		        	{
			        	WheelColliderFL.steerAngle = Mathf.Lerp(WheelColliderFL.steerAngle, -TurningAmount/2, Time.deltaTime);
			        	WheelColliderFR.steerAngle = Mathf.Lerp(WheelColliderFR.steerAngle, -TurningAmount/2, Time.deltaTime);
			        }
		    	}
		    
		    	else
		    	{
				// Get angle for steering
				float dirSign = Vector3.Cross(transform.forward, TargetDir).y;
				// The y of forward×target is positive when the target is to the right. For forward
				// (0,0,1) and target (1,0,0) it is +1, which gives Right.
				if (dirSign < 0)
				{
				    	Left = true;
				    	Right = false;
				}

				else if (dirSign > 0)
				{
				    	Left = false;
				    	Right = true;
				}

				else if (dirSign == 0)
				{
				    	// Zero means dead ahead or dead behind. Neither branch below then runs, so
				    	// the wheels keep their last angle.
				    	Left = false;
				    	Right = false;
				}
				
				float dotProduct = Vector3.Dot(TargetDir, transform.forward);
				// Acos of the clamped dot product gives 0–180 degrees, and the clamp guards
				// against rounding past ±1. Min caps the result: a 30-degree error with
				// TurningAmount 20 steers 20.
				float tempTargetAngle = Mathf.Acos(Mathf.Clamp(dotProduct, -1, 1)) * Mathf.Rad2Deg;
				float targetAngle = Mathf.Min(tempTargetAngle, TurningAmount);
			
				if (Left)
				{
				    	WheelColliderFL.steerAngle = -targetAngle;
				    	WheelColliderFR.steerAngle = -targetAngle;
				}

				else if (Right)
				{
				    	WheelColliderFL.steerAngle = targetAngle;
				    	WheelColliderFR.steerAngle = targetAngle;
				}
			}
			
			// Check whether the car AI is on a terrain and alter the ground friction adequately
		    	int rayLength2 = 2;
		    	RaycastHit hit2 = new RaycastHit();
			
			// A 2-unit ray is cast downward. A hit tagged Terrain sets the wheel masses to 1.5
			// times their defaults, and any other hit restores the defaults. With no hit, as in
			// the air, the mass and the terrain flag keep their previous values.
			if (Physics.Raycast(transform.position, -transform.up, out hit2, rayLength2))
			{
				if (hit2.collider.tag == "Terrain")
				{
				    CarAIIsOnTerrain = true;
				    
				    WheelColliderFL.mass = TerrainSpeedDecrementMultiplier * WheelColliderFrontMassDefault;
				    WheelColliderFR.mass = TerrainSpeedDecrementMultiplier * WheelColliderFrontMassDefault;
				    
				    WheelColliderRL.mass = TerrainSpeedDecrementMultiplier * WheelColliderRearMassDefault;
				    WheelColliderRR.mass = TerrainSpeedDecrementMultiplier * WheelColliderRearMassDefault;
				}

				else
				{
				    	CarAIIsOnTerrain = false;
				    
				    	WheelColliderFL.mass = WheelColliderFrontMassDefault;
				    	WheelColliderFR.mass = WheelColliderFrontMassDefault;
				    
				    	WheelColliderRL.mass = WheelColliderRearMassDefault;
				    	WheelColliderRR.mass = WheelColliderRearMassDefault;
				}				
			}
			
		    // Release the rear brakes while chasing a player car far behind
		    if (IsChasingPlayerCarFarBehind == true)
		    {
		    	// Only the rear brakes are touched, and only on this flag. The front brakes were
		    	// already released above.
		    	WheelColliderRL.brakeTorque = 0;
		    	WheelColliderRR.brakeTorque = 0;
		    }
		}
    }
    
    /// <summary>
    /// Any trigger whose transform is in the waypoint list sets the next index to that index plus
    /// one. With 10 waypoints, entering index 9 gives 10, which wraps to 0. Entering a later
    /// waypoint early skips the ones between.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        Transform OtherTransform = other.gameObject.transform;
        int index = WaypointsScript.ListOfWaypoints.IndexOf(OtherTransform);
        
        // Changing target waypoints
        if (index != -1)
        {
        	NextWaypointIndex = index + 1;

        	if (NextWaypointIndex == WaypointsScript.ListOfWaypoints.Count)
            	NextWaypointIndex = 0;
       	
       		TransformOfTheNextWaypoint = WaypointsScript.ListOfWaypoints[NextWaypointIndex];

            	DistanceToTheNextWaypoint = (TransformOfTheNextWaypoint.position - transform.position).magnitude;
        }
    }
    
    // Wheeldust trails control
    public void doTireDustTrail()
    {
	    	int maxWheelDustSpeed = 40;
	    	int minWheelDustSpeed = 20;

	    	int maxWheelDustEmission = 30;
	    	int minWheelDustEmission = 10;

	    	// Above 40 the emission is 30, and from 20 to 40 it is 10. A speed of exactly 20 takes
	    	// the middle branch, so emission stops only below 20.
	    	if (CurrentSpeed > maxWheelDustSpeed)
	    	{
	        	WheelDustRCenter.particleEmitter.minEmission = maxWheelDustEmission;
	        	WheelDustRCenter.particleEmitter.maxEmission = maxWheelDustEmission;

			WheelDustRCenter.emit = true;
	    	}
	    
		else if (CurrentSpeed >= minWheelDustSpeed  && CurrentSpeed <= maxWheelDustSpeed)
	    	{
			WheelDustRCenter.particleEmitter.minEmission = minWheelDustEmission;
		    	WheelDustRCenter.particleEmitter.maxEmission = minWheelDustEmission;

		    	WheelDustRCenter.emit = true;
	    	}
	    
	    	else if (CurrentSpeed <= minWheelDustSpeed)
	    		WheelDustRCenter.emit = false;
	    	
	    
	    	// Dust drifts backward at 0.8 times the body speed: 25 m/s gives 20.
	    	float WheelDustLocalZVelocity = rigidbody.velocity.magnitude * 0.8f;
	    
	    	Vector3 wheelDustVelocity = WheelDustRCenter.particleEmitter.localVelocity;
	    	wheelDustVelocity.z = WheelDustLocalZVelocity;
	    	WheelDustRCenter.particleEmitter.localVelocity = wheelDustVelocity;
    }
}
