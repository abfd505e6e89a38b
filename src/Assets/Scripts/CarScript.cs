using UnityEngine;

public class CarScript : MonoBehaviour {
	
	public LapTimeManagerScript LapTimeManager;
	public TouchInputScript TouchInput;
	
	public GUIText fps;

	public WheelCollider WheelColliderFL;
	public WheelCollider WheelColliderFR;
	public WheelCollider WheelColliderRL;
	public WheelCollider WheelColliderRR;
	
	public ParticleEmitter WheelDustRCenter;
	public ParticleEmitter WheelDustRL;
	public ParticleEmitter WheelDustRR;
	
	public Transform skidmarkPrefab;
	
	private Transform WheelSkidmarkFL; //Skidmark (skriipuma) specific to the wheels.
	private Transform WheelSkidmarkFR;
	private Transform WheelSkidmarkRL;
	private Transform WheelSkidmarkRR;
	
	public float CurrentSpeed; //Current speed in km/h
	private bool IsBraking; //Is the car braking?
	private float MaxBrakeTorque; //Maximum brake torque when the car is braking.
	private bool IsBackwarding; //Is the car going backwards (maximum speed towards backwards is the variable MaxBackwardSpeed).
	
	public float MotorTorqueDefault; //Default motor torque, boost multiplies it.
	public float MotorTorque;	
	public float MotorTorqueReverse;
	
	public float TurningAmount; //Turning ratio of the car.
	public float TurningAmountRatioWheel;
	
	private float EngineTorque; //Engine torque.
	private float MaxBackwardSpeed; //Maximum speed of the car towards backwards.
	
	private float CenterOfMassX, CenterOfMassY, CenterOfMassZ; //Center of mass settings.
	
	public float Velocity; //Car rigidbody velocity.

	public float RigidbodyVelocityLimiterDefault;
	public float RigidbodyVelocityLimiter; //The velocity rigidbody velocity is divided with to modify overall driving physichs.
	
	public float WheelColliderFLSidewaysFrictionStiffness; //Car's front wheel colliders sideways friction stiffness modifier.
	public float WheelColliderFRSidewaysFrictionStiffness;
	public float WheelColliderRLSidewaysFrictionStiffness; //Car's rear wheel colliders sideways friction stiffness modifier.
	public float WheelColliderRRSidewaysFrictionStiffness;
	
	private float WheelColliderFLSuspensionDistance;
	private float WheelColliderFRSuspensionDistance;
	private float WheelColliderRLSuspensionDistance;
	private float WheelColliderRRSuspensionDistance;
	
	private bool Up; //Is the car gas pedal pressed?
	private bool Down; //Is the car brake pedal pressed?
	public bool Left;
	public bool Right;
	
	public AudioSource AudioSourceEngine; //Car engine sound is specified to this audio source.
	
	/// <summary>
	/// Static, so every CarScript instance shares one waypoint index. Awake and Start both reset it
	/// to 0.
	/// </summary>
	static public int NextWaypointIndex;
	public Transform TransformOfTheNextWaypoint; //Required for waypoints tracking.
	public float DistanceToTheNextWaypoint; //Required for waypoints tracking.
	
	private float WheelColliderFrontMassDefault; //Default mass of the front wheel colliders of the car.
	private float WheelColliderRearMassDefault; //Default mass of the rear wheel colliders of the car.
	private float TerrainSpeedDecrementMultiplier; //Multiplier when the car is driving on the terrain (decreases speed).
	
	public float BoostMultiplier;
	
	private int SteeringMode;
	
	private int SFXOn;
	
	private bool CarIsOnTerrain;
	public bool InTheAir;
	
	public GUIText teksti;
	
	public void Awake () {
		
		// Caps the frame rate at 30.
		Application.targetFrameRate = 30;
		
		// Requires scene objects named exactly "LapTimeManager" and "TouchInput", each carrying
		// the matching component.
		LapTimeManager = (LapTimeManagerScript)GameObject.Find("LapTimeManager").GetComponent(typeof(LapTimeManagerScript));
		TouchInput = (TouchInputScript)GameObject.Find("TouchInput").GetComponent(typeof(TouchInputScript));
		
		NextWaypointIndex = 0;
				
	}	
	
	public void Start () {
		
		// Lowers the centre of mass 0.5 below the rigidbody origin.
		CenterOfMassX = 0; CenterOfMassY = -0.5f; CenterOfMassZ = 0; //Defining center of mass (CoM) of the car.
		rigidbody.centerOfMass = new Vector3(CenterOfMassX, CenterOfMassY, CenterOfMassZ); //Assigning center of mass settings to the car rigidbody.
		
		TerrainSpeedDecrementMultiplier = 1.5f; //Terrain speed decrement multiplier. If it's 2, the car goes 1/2 slower (mass X2).
		// Only FL and RL are sampled. FR and RR receive the same defaults when masses are
		// restored.
		WheelColliderFrontMassDefault = WheelColliderFL.mass; //Default wheelcollider mass is assigned to the FrontMassDefault variable.
		WheelColliderRearMassDefault = WheelColliderRL.mass; //Default wheelcollider mass is assigned to the RearMassDefault variable.
		
		MaxBackwardSpeed = -20; //Maximum speed on backwards.
		MaxBrakeTorque = 150; //Wheel collider brake torque (when the car is braking).
		
		RigidbodyVelocityLimiter = RigidbodyVelocityLimiterDefault; //Overall car rigidbody velocity divisor/limiter (the larger it is, the maybe the game may be harder to play).
		
		// WheelFrictionCurve is a struct, so the curve is copied, changed and assigned back.
		// Setting stiffness on the property directly would not reach the collider. Only stiffness
		// changes; the other curve values are kept.
		WheelFrictionCurve SidewaysFrictionFL = WheelColliderFL.sidewaysFriction;
		SidewaysFrictionFL.stiffness = WheelColliderFLSidewaysFrictionStiffness; //Allocating the front wheel left collider friction stiffness setting.
		WheelColliderFL.sidewaysFriction = SidewaysFrictionFL; 
		WheelFrictionCurve SidewaysFrictionFR = WheelColliderFR.sidewaysFriction;
		SidewaysFrictionFR.stiffness = WheelColliderFRSidewaysFrictionStiffness; //Allocating the front wheel right collider friction stiffness setting.
		WheelColliderFR.sidewaysFriction = SidewaysFrictionFR;
		WheelFrictionCurve SidewaysFrictionRL = WheelColliderRL.sidewaysFriction;
		SidewaysFrictionRL.stiffness = WheelColliderRLSidewaysFrictionStiffness; //Allocating the rear wheel left collider friction stiffness setting.
		WheelColliderRL.sidewaysFriction = SidewaysFrictionRL;
		WheelFrictionCurve SidewaysFrictionRR = WheelColliderRR.sidewaysFriction;
		SidewaysFrictionRR.stiffness = WheelColliderRRSidewaysFrictionStiffness; //Allocating the rear wheel right collider friction stiffness setting.
		WheelColliderRR.sidewaysFriction = SidewaysFrictionRR;
		
		NextWaypointIndex = 0;
		// ListOfWaypoints must hold at least one entry by the time Start runs.
		TransformOfTheNextWaypoint = WaypointsScript.ListOfWaypoints[NextWaypointIndex];
		
		// With no saved preference, steering defaults to tilt and SFX to 1, which turns the engine
		// sound on.
		SteeringMode = PlayerPrefs.GetInt("Steering",SteeringModeType.Tilt);
		
		SFXOn = PlayerPrefs.GetInt("SFX",1);
		
	}
	
	public void Update () {
		
		DistanceToTheNextWaypoint = (TransformOfTheNextWaypoint.position - transform.position).magnitude;
		
	}
	
	public void OnTriggerEnter(Collider other) {
	
	    // IndexOf returns -1 for any collider that is not a listed waypoint transform, and such
	    // triggers are ignored.
	    int WaypointIndex = WaypointsScript.ListOfWaypoints.IndexOf(other.gameObject.transform);

	    if(WaypointIndex != -1)  {
	      // Index wraps to 0 after the last waypoint. With 5 waypoints, touching index 4 makes the
	      // next one 0.
	      NextWaypointIndex = WaypointIndex + 1;
	      if(NextWaypointIndex == WaypointsScript.ListOfWaypoints.Count)
	        NextWaypointIndex = 0;
	      TransformOfTheNextWaypoint = WaypointsScript.ListOfWaypoints[NextWaypointIndex];
	    
	      // Recomputed at once so the distance is not stale until the next Update.
	      DistanceToTheNextWaypoint = (TransformOfTheNextWaypoint.position - transform.position).magnitude;
	    }
    
	}
	
	public void FixedUpdate () {
		
		if (LapTimeManager.StartingLightsAreOn) { //If the car waiting action on the starting grid, the car brakes before all starting lights are out.
			
			WheelColliderRL.brakeTorque = MaxBrakeTorque; //Stopping the car if it's supposed to be waiting for drive on the starting grid.
			WheelColliderRR.brakeTorque = MaxBrakeTorque;
			
			// Velocity is zeroed on every physics step while the lights are on, so the car holds
			// still even with brake torque only on the rear wheels.
			transform.rigidbody.velocity = Vector3.zero; //Reset velocity (this is because that static friction causes rigidbody to move even though the handbrake is on).
			
		  float SteeringConstant = 0; //Turning ratio constant of the wheels.

		  // Steering stays live on the grid so the wheels can be aimed before the start. Throttle
		  // is not read here.
		  if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) {
		    SteeringConstant = 0.5f; //On PC-based platforms, the turning ratio of the wheels is lower.
		    WheelColliderFL.steerAngle = TurningAmount * SteeringConstant * Input.GetAxis("Horizontal");
		    WheelColliderFR.steerAngle = TurningAmount * SteeringConstant * Input.GetAxis("Horizontal");
		  }
		  
		   if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
		 
		    float Steering = 0;
		    
		    if(SteeringMode == SteeringModeType.Tilt) {
		      SteeringConstant = 1.0f;
		      Steering = Input.acceleration.x;
		    }

		    else if(SteeringMode == SteeringModeType.Wheel) {
		      SteeringConstant = 0.3f;
		      // Sign(t) * t equals |t|, so this is 2 * t * |t|. The sign is kept and the response
		      // is quadratic: t = 0.5 gives 0.5, and t = -0.5 gives -0.5.
		      Steering = Mathf.Sign(TouchInput.TurningRatio) * TouchInput.TurningRatio * (TouchInput.TurningRatio * 2);
		    }
		    
		    WheelColliderFL.steerAngle = TurningAmount * SteeringConstant * Steering;
		    WheelColliderFR.steerAngle = TurningAmount * SteeringConstant * Steering;
		    
		  }
			
		}
		
		else { //If the car is running, everything works as normal.
		
			// Rear brakes are released on every running step. The branches below may set them
			// again within the same step.
			WheelColliderRL.brakeTorque = 0;
			WheelColliderRR.brakeTorque = 0;
			
			// Speed in km/h taken from the rear-left wheel alone: circumference times revolutions
			// per hour, divided by 1000, then scaled by a further 1.6. With radius 0.4 and rpm
			// 500: 2.513 * 30 * 1.6 ≈ 120.6. The sign follows rpm, so rolling backwards gives a
			// negative value, which the reverse and braking checks below depend on.
			CurrentSpeed = 2*Mathf.PI*WheelColliderRL.radius*(WheelColliderRL.rpm * 60/1000)*1.6f; //Calc. current speed.
				
			Velocity = rigidbody.velocity.sqrMagnitude; //Current rigidbody velocity for the driving physichs.
			// Drag grows with the square of speed. At 10 m/s with a limiter of 200 the drag is 100
			// / 200 = 0.5. RigidbodyVelocityLimiterDefault must be non-zero.
			rigidbody.drag = Velocity / RigidbodyVelocityLimiter;
			
		    if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) { //PC-based versions
		
		      float SteeringConstant = 0;
		      
		      SteeringConstant = 0.5f;

		      // At exactly zero speed this never brakes, so input from standstill always drives
		      // the car.
		      if((CurrentSpeed < 0 && Input.GetAxis("Vertical") > 0)
		      || (CurrentSpeed > 0 && Input.GetAxis("Vertical") < 0)) IsBraking = true; //Brake if the direction of the movement is different than the car's current movement direction (to reverse or to forwards).
		      else IsBraking = false;
		      
		      if(IsBraking) { //If the car is driving towards the different direction.
		        WheelColliderFL.motorTorque = 0;
		        WheelColliderFR.motorTorque = 0;
		        WheelColliderRL.motorTorque = 0;
		        WheelColliderRR.motorTorque = 0;
		        WheelColliderRL.brakeTorque = MaxBrakeTorque;
			    WheelColliderRR.brakeTorque = MaxBrakeTorque;
		      }
		      
		      if(!IsBraking) {
		      	
		      	if(CurrentSpeed >= 0) IsBackwarding = false;
		      	else IsBackwarding = true;
		      	
		      	WheelColliderFL.brakeTorque = 0;
		        WheelColliderFR.brakeTorque = 0;
		        WheelColliderRL.brakeTorque = 0;
			    WheelColliderRR.brakeTorque = 0;
				
			    if(IsBackwarding) { //Set motor torque for reverse driving (timed with maximum speed towards reverse).
				  
				  WheelColliderFL.motorTorque = Input.GetAxis("Vertical") * MotorTorqueReverse;
				  WheelColliderFR.motorTorque = Input.GetAxis("Vertical") * MotorTorqueReverse;
				  WheelColliderRL.motorTorque = Input.GetAxis("Vertical") * MotorTorqueReverse;
				  WheelColliderRR.motorTorque = Input.GetAxis("Vertical") * MotorTorqueReverse;
			    
			      // MaxBackwardSpeed is negative, so this cuts torque once the car reverses faster
			      // than 20 km/h.
			      if(CurrentSpeed < MaxBackwardSpeed) {
			        WheelColliderFL.motorTorque = 0;
			        WheelColliderFR.motorTorque = 0;
			        WheelColliderRL.motorTorque = 0;
		            WheelColliderRR.motorTorque = 0;
		          }
		        }
			    
			    else if(!IsBackwarding) { //Set motor torque for normal driving.
			     
				  WheelColliderFL.motorTorque = Input.GetAxis("Vertical") * MotorTorque;
				  WheelColliderFR.motorTorque = Input.GetAxis("Vertical") * MotorTorque;
				  WheelColliderRL.motorTorque = Input.GetAxis("Vertical") * MotorTorque;
				  WheelColliderRR.motorTorque = Input.GetAxis("Vertical") * MotorTorque;
				
			    }
		      
		      }
			  
		      WheelColliderFL.steerAngle = TurningAmount * SteeringConstant * Input.GetAxis("Horizontal"); //Steering the car (wheels rotation).
		      WheelColliderFR.steerAngle = TurningAmount * SteeringConstant * Input.GetAxis("Horizontal");
			  
		      if(Input.GetAxis("Horizontal") > 0) {Right = true; Left = false;}
		      else if(Input.GetAxis("Horizontal") < 0) {Left = true; Right = false;}
		      else {Right = false; Left = false;}

			  if(Input.GetAxis("Vertical") != 0) Up = true;
		      else Up = false;
		    
		      // Up is true for any non-zero vertical input, reverse included. So the front wheels
		      // grip 1.25 times harder only with no throttle input at all.
		      if(!Up) {
			    WheelFrictionCurve SidewaysFrictionFL = WheelColliderFL.sidewaysFriction;
			    SidewaysFrictionFL.stiffness = WheelColliderFLSidewaysFrictionStiffness * 1.25f;
			    WheelColliderFL.sidewaysFriction = SidewaysFrictionFL;
			    WheelFrictionCurve SidewaysFrictionFR = WheelColliderFR.sidewaysFriction;
			    SidewaysFrictionFR.stiffness = WheelColliderFRSidewaysFrictionStiffness * 1.25f;
			    WheelColliderFR.sidewaysFriction = SidewaysFrictionFR;
		      }
		    
		      else if(Up) {
			    WheelFrictionCurve SidewaysFrictionFL = WheelColliderFL.sidewaysFriction;
			    SidewaysFrictionFL.stiffness = WheelColliderFLSidewaysFrictionStiffness * 1.0f;
			    WheelColliderFL.sidewaysFriction = SidewaysFrictionFL;
			    WheelFrictionCurve SidewaysFrictionFR = WheelColliderFR.sidewaysFriction;
			    SidewaysFrictionFR.stiffness = WheelColliderFRSidewaysFrictionStiffness * 1.0f;
			    WheelColliderFR.sidewaysFriction = SidewaysFrictionFR;
		      }
		    }
		
		    if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) { //iPhone & iPad friendly version (if IPhonePlayer).
		    
		      float TurningRatio = 0;
		    
			  if(SteeringMode == SteeringModeType.Tilt) { //If steering mode is tilt.

		        TurningAmountRatioWheel = 1.0f;
		        TurningRatio = Input.acceleration.x;
		      
		        Up = TouchInput.GasPedalTouched;
		        if(TouchInput.BoostButtonTouched == true) Up = true;
		        Down = TouchInput.BrakePedalTouched;
		      
		        // A value of exactly 0 counts as Right. The steer angle is still 0 because it
		        // scales with TurningRatio.
		        if(Input.acceleration.x < 0) {
		          Left = true; Right = false;
		        }
		        else {
		          Left = false; Right = true;
		        }
		      
		      }
		    
		      else if(SteeringMode == SteeringModeType.Wheel) { //If steering mode is wheel.
		       
		        TurningAmountRatioWheel = 1.0f;
		        // This equals t * |t|, without the factor of 2 used on the starting grid. For
		        // example, t = 0.5 gives 0.25.
		        TurningRatio = Mathf.Sign(TouchInput.TurningRatio) * TouchInput.TurningRatio * (TouchInput.TurningRatio);
		      
		        Up = TouchInput.GasPedalTouched;
		        if(TouchInput.BoostButtonTouched == true) Up = true;
		        Down = TouchInput.BrakePedalTouched;
		      
		        if(TurningRatio < 0) {
		          Left = true; Right = false;
		        }
		        else {
		          Left = false; Right = true;
		        }
		       
		      }
		    
		      if(Up == false && Down == false) {
		        WheelColliderFL.motorTorque = 0;
		        WheelColliderFR.motorTorque = 0;
		        WheelColliderRL.motorTorque = 0;
		        WheelColliderRR.motorTorque = 0;
		      }
		    
		      if(Up == true) {
		        WheelColliderFL.motorTorque = MotorTorque;
		        WheelColliderFR.motorTorque = MotorTorque;
		        WheelColliderRL.motorTorque = MotorTorque;
		        WheelColliderRR.motorTorque = MotorTorque;
		      }
		    
		      if(Left == true) {
		        WheelColliderFL.steerAngle = TurningAmount * TurningAmountRatioWheel * TurningRatio;
		        WheelColliderFR.steerAngle = TurningAmount * TurningAmountRatioWheel * TurningRatio;
		      }
		    
		      if(Right == true) {
		        WheelColliderFL.steerAngle = TurningAmount * TurningAmountRatioWheel * TurningRatio;
		        WheelColliderFR.steerAngle = TurningAmount * TurningAmountRatioWheel * TurningRatio;
		      }
		    
		      // Reached only when neither flag is set. In tilt and wheel modes one of them is
		      // always set.
		      if(Left == false && Right == false) {
		        WheelColliderFL.steerAngle = 0;
		        WheelColliderFR.steerAngle = 0;
		      }
		    
		      // Comes after the throttle block, so pressing both pedals gives reverse torque. If
		      // the car is moving forwards, the braking block below then zeroes all motor torque
		      // and brakes the rear wheels. At zero or negative speed it drives backwards instead.
		      if(Down == true) {
		        if(CurrentSpeed > 0) IsBraking = true;
		        else IsBraking = false;
		        WheelColliderFL.motorTorque = -MotorTorqueReverse;
		        WheelColliderFR.motorTorque = -MotorTorqueReverse;
		        WheelColliderRL.motorTorque = -MotorTorqueReverse;
		        WheelColliderRR.motorTorque = -MotorTorqueReverse;
		      }
		    
		      else if(Down == false) IsBraking = false;
		    
		      // Only the rear wheels get brake torque.
		      if(IsBraking == true) {
		        WheelColliderRL.brakeTorque = MaxBrakeTorque;
		        WheelColliderRR.brakeTorque = MaxBrakeTorque;
		        WheelColliderFL.motorTorque = 0;
		        WheelColliderFR.motorTorque = 0;
		        WheelColliderRL.motorTorque = 0;
		        WheelColliderRR.motorTorque = 0;
		      }
		    
		      else if(IsBraking == false) {
		        WheelColliderRL.brakeTorque = 0;
		        WheelColliderRR.brakeTorque = 0;
		        WheelColliderFL.brakeTorque = 0;
		        WheelColliderFR.brakeTorque = 0;
		      }
		    
		      if(!Up) {
			    WheelFrictionCurve SidewaysFrictionFL = WheelColliderFL.sidewaysFriction;
			    SidewaysFrictionFL.stiffness = WheelColliderFLSidewaysFrictionStiffness * 1.25f;
			    WheelColliderFL.sidewaysFriction = SidewaysFrictionFL;
			    WheelFrictionCurve SidewaysFrictionFR = WheelColliderFR.sidewaysFriction;
			    SidewaysFrictionFR.stiffness = WheelColliderFRSidewaysFrictionStiffness * 1.25f;
			    WheelColliderFR.sidewaysFriction = SidewaysFrictionFR;
		      }
		    
		      else if(Up) {
			    WheelFrictionCurve SidewaysFrictionFL = WheelColliderFL.sidewaysFriction;
			    SidewaysFrictionFL.stiffness = WheelColliderFLSidewaysFrictionStiffness * 1.0f;
			    WheelColliderFL.sidewaysFriction = SidewaysFrictionFL;
			    WheelFrictionCurve SidewaysFrictionFR = WheelColliderFR.sidewaysFriction;
			    SidewaysFrictionFR.stiffness = WheelColliderFRSidewaysFrictionStiffness * 1.0f;
			    WheelColliderFR.sidewaysFriction = SidewaysFrictionFR;
		      }
		    
		    }
		    
		    // Runs after this step's motor torques are already assigned, so a boost change only
		    // reaches the wheels on the next FixedUpdate. It reads TouchInput on every platform,
		    // so it also applies on PC.
		    if(TouchInput.BoostButtonTouched == true && TouchInput.BoostLeft == true) MotorTorque = MotorTorqueDefault * BoostMultiplier;
		    else if(TouchInput.BoostButtonTouched != true || TouchInput.BoostLeft != true) MotorTorque = MotorTorqueDefault;
		    
		    int DistanceToTheRaycastFromCarOrigin = 2; //Defining the distance for the raycast (in other words, the height from the car).
		    RaycastHit wheelHit; //Create the hit.
		  
		    // The ray starts at the car origin and reaches 2 units down. If nothing is hit, as
		    // when airborne, the wheel masses keep their previous values.
		    if(Physics.Raycast(transform.position, -transform.up, out wheelHit, DistanceToTheRaycastFromCarOrigin)) { //Does the raycast hit ground?
		    
		      if(wheelHit.collider.tag == "Terrain") { //Changes the wheelcollider masses if the car is driving on the terrain.
		        CarIsOnTerrain = true;
		        // On ground tagged "Terrain", every wheel mass is 1.5 times its default.
		        WheelColliderFL.mass = TerrainSpeedDecrementMultiplier * WheelColliderFrontMassDefault;
		        WheelColliderFR.mass = TerrainSpeedDecrementMultiplier * WheelColliderFrontMassDefault;
		        WheelColliderRL.mass = TerrainSpeedDecrementMultiplier * WheelColliderRearMassDefault;
		        WheelColliderRR.mass = TerrainSpeedDecrementMultiplier * WheelColliderRearMassDefault;
		      }
		    
		      else { //Returns the wheelcollider masses back to default when the car is driving in the other areas than on the terrain.
		        CarIsOnTerrain = false;
		        WheelColliderFL.mass = WheelColliderFrontMassDefault;
		        WheelColliderFR.mass = WheelColliderFrontMassDefault;
		        WheelColliderRL.mass = WheelColliderRearMassDefault;
		        WheelColliderRR.mass = WheelColliderRearMassDefault;
		      }
	      
	        }
	      
	        // Only reached while the car is running, so the engine sound does not update during
	        // the starting lights.
	        if(SFXOn == 1) doEngineSound();
	    }
		
	}
	
	public void doEngineSound() {
		
		if(!AudioSourceEngine.isPlaying) AudioSourceEngine.Play(); //Make sure the audio source is playing
		// At rpm 600: pitch 1 + 0.5 * 0.8 = 1.4, volume 0.10 + 0.5 * 0.2 = 0.2. At rpm 1200: pitch
		// 1.8, volume 0.3. Negative rpm lowers both values.
		AudioSourceEngine.pitch = 1 + ((WheelColliderFL.rpm / 1200) * 0.8f); //Minimum pitch 1 + x pitch based on the wheel collider RPM.
		AudioSourceEngine.volume = 0.10f + ((WheelColliderFL.rpm / 1200) * 0.2f); //Basevolume 0.10f (never silent) + volume for RPMs with the x ratio.
	
	}

	/// <summary>
	/// Moves the existing skidmark transforms rather than spawning new ones. Front wheels need more
	/// than 16 sideways slip and rear wheels more than 11. The height offset uses FL's up axis for
	/// all four wheels.
	/// </summary>
	public void doSkidmarksAndTireSlippingSound() {
		
		WheelHit wheelHit;
		WheelHit wheelHit2;
		WheelHit wheelHit3;
		WheelHit wheelHit4;
		
		WheelColliderFL.GetGroundHit(out wheelHit);
		WheelColliderFR.GetGroundHit(out wheelHit2);
		WheelColliderRL.GetGroundHit(out wheelHit3);
		WheelColliderRR.GetGroundHit(out wheelHit4);

		int SkidmarkSidewaysSlipLimit = 16; //Sideways slip limit of the front wheels (more than the limiter means the skidmarks are moved).
		int WheelSlipSoundSidewaysSlipLimit = 11;
		
		float PositionHeight = 0.25f; //Skidmark spawn height below the wheel.
		Vector3 PositionCorrection = -WheelColliderFL.transform.up * PositionHeight;

		if(Mathf.Abs(wheelHit.sidewaysSlip) > SkidmarkSidewaysSlipLimit)
		  WheelSkidmarkFL.transform.position = WheelColliderFL.transform.position + PositionCorrection;
		if(Mathf.Abs(wheelHit2.sidewaysSlip) > SkidmarkSidewaysSlipLimit)
		  WheelSkidmarkFR.transform.position = WheelColliderFR.transform.position + PositionCorrection;
		if(Mathf.Abs(wheelHit3.sidewaysSlip) > WheelSlipSoundSidewaysSlipLimit)
		  WheelSkidmarkRL.transform.position = WheelColliderRL.transform.position + PositionCorrection;
		if(Mathf.Abs(wheelHit4.sidewaysSlip) > WheelSlipSoundSidewaysSlipLimit)
		  WheelSkidmarkRR.transform.position = WheelColliderRR.transform.position + PositionCorrection;

	}
	
	/// <summary>
	/// Rear dust tiers by CurrentSpeed: above 40 it emits 30, from 20 to 40 it emits 10, and below
	/// 20 it is off. Exactly 20 falls in the middle tier.
	/// </summary>
	public void doTireDustTrail() {
	
	  int MaxSpeedForward = 40;
	  int ParticleMinimumSpeedForward = 20;
		
	  int TireCenterParticleEmission = 30; //Emission above the maximum speed
	  int TireCenterParticleEmissionLow = 10; //Emission between the minimum and maximum speed
	  
	  if(CurrentSpeed > MaxSpeedForward) { //We don't need more than max speed.
		WheelDustRCenter.particleEmitter.minEmission = TireCenterParticleEmission; //Used for calculating all emission required.
		WheelDustRCenter.particleEmitter.maxEmission = TireCenterParticleEmission; //Used for calculating all emission required.
		WheelDustRCenter.emit = true;
	  }
	  
	  else if(CurrentSpeed >= ParticleMinimumSpeedForward && CurrentSpeed <= MaxSpeedForward) {
		WheelDustRCenter.particleEmitter.minEmission = TireCenterParticleEmissionLow; //Used for calculating all emission required between the min and max emission. 
		WheelDustRCenter.particleEmitter.maxEmission = TireCenterParticleEmissionLow; //Used for calculating all emission required between the min and max emission.
		WheelDustRCenter.emit = true;
	  }
	  
	  else if(CurrentSpeed <= ParticleMinimumSpeedForward) {
		WheelDustRCenter.emit = false;
	  }
	  
		// Set on every call, even when emission is off. At 25 m/s the local z velocity is 20.
		float TireCenterLocalZVelocity = rigidbody.velocity.magnitude * 0.80f; //We need the particles to go where the Z axis locates, so we're modifying the local velocity of the particles.
		Vector3 TireCenterVelocity = WheelDustRCenter.particleEmitter.localVelocity;
		TireCenterVelocity.z = TireCenterLocalZVelocity;
		WheelDustRCenter.particleEmitter.localVelocity = TireCenterVelocity;

	}
}
