/*
 * Drives the player car each frame. It reads input, or forces acceleration in auto mode, and takes
 * damage when ground-layer linecasts cross the body. It applies motor and brake torque to four
 * wheel colliders and places each visible wheel from a suspension raycast. Forward speed and
 * remaining life go out through static fields read elsewhere; it plays landing, acceleration and
 * engine sounds and holds the car on the x = 0 plane with limited roll. Trigger contacts start and
 * finish the level, knock props loose and play impact sounds, and when life reaches zero the car
 * is blown apart once.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
	
	public float newZrotation;
	
	[System.Serializable]
	public class Wheel
	{
		public Transform transform;
		public WheelCollider collider;
		public Animation anim;
		public float rotationValue;
		public bool isOnAir;
	}
	
	[System.Serializable]
	public class Engine
	{
		public float force;
		public float brakeForce;
		public float maxRPM;
		public float RPM;
	}
	
	public static float carVelocity;
	public Transform steeringWheel;
	
	public Wheel wheelFL;
	public Wheel wheelFR;
	public Wheel wheelRL;
	public Wheel wheelRR;
	
	public Engine engine;
	
	public Transform rayCastOrigin;
	public Transform rayCastDestination;
	
	public bool drawRays;
	
	/// <summary>
	/// Holds one frame's input, filled through InputManager.GetInputValues; in auto mode only
	/// accelerate is overwritten, so brake, fire and tilt keep whatever values they last held.
	/// </summary>
	public class Inputer
	{
		public int brake;
		public int accelerate;
		public bool fire;
		public float tiltAmount;
		
		public void SetInput()
		{
			InputManager.GetInputValues(out accelerate, out brake, out fire, out tiltAmount);
		}
	}
	
	private Inputer inputer;
	
	bool stopCar;
	
	
	bool accSoundIsPlaying;
	
	void Awake()
	{
		Debug.Log("AWAKE");
		// Uses the local position of the child named "CenterOfMass" as the rigidbody's centre of
		// mass.
		rigidbody.centerOfMass = transform.FindChild("CenterOfMass").transform.localPosition;
		
		inputer = new Inputer();
		
		// life is static, so each new car resets the shared value to 100.
		life = 100;
		
		
		// Each wheel's "Take 001" clip is started with speed 0 so it never advances on its own;
		// WheelActions sets its time directly to show suspension travel.
		wheelFL.anim.Play();
		wheelFL.anim["Take 001"].speed = 0;
		
		wheelFR.anim.Play();
		wheelFR.anim["Take 001"].speed = 0;
		
		wheelRL.anim.Play();
		wheelRL.anim["Take 001"].speed = 0;
		
		wheelRR.anim.Play();
		wheelRR.anim["Take 001"].speed = 0;

		
		// Any exception from the sound setup is swallowed so the rest of Awake still runs; the
		// engine source starts muted and Update sets its volume.
		try{
			ProjectReferences.SoundManagerRef.AddEngineSound("EngineLoop", true);
			ProjectReferences.SoundManagerRef.engineAudioSource.volume = 0;
			Debug.Log("Add engine sound");
		}catch{
		}
		
	}
	
	float brakeTime;
	
	public static float life;
	
	bool auto;
	public void AutoAceelerate(){
		auto = true;
	}
	
	public void ManualAccelerate(){
		auto = false;
	}

	int wheelsOnAir;
	bool readyToLand;
	
	public static string currentDamage;
	
	bool levelFinish;
	
	/// <summary>
	/// The levelFailed check makes DestroyCar run only once, even if more damage arrives in the
	/// same frame.
	/// </summary>
	public void ApplyDamage(float damage){
		currentDamage+=" apel "+damage;
		life-= damage;
		if(life <= 0){					// car has crashed
			if(ProjectReferences.levelFailed == false){
				ProjectReferences.levelFailed = true;
				DestroyCar();
			}
			
		}
	}
	
	/// <summary>
	/// Disables this controller so its Update stops, removes the wheel colliders and reparents
	/// "Wheels" to the car's parent. Each wheel then gets its own rigidbody and an explosion force
	/// of 1000 to 1999, the body is pushed with 100000, an explosion prefab is placed at
	/// "BodyCollider", and the device vibrates.
	/// </summary>
	private void DestroyCar(){
		ProjectReferences.SoundManagerRef.AddFxSound("Car_Explosion",1.0f, false);
		Debug.Log("DestroyCar");
		this.enabled = false;											//disable CarController
		Destroy(GameObject.Find("WheelColliders"));			//disable wheel colliders
		
		// make wheels separated from car
		GameObject wheels = GameObject.Find("Wheels");
		wheels.transform.parent = transform.parent;
		
		for (int i = wheels.transform.childCount - 1; i >= 0 ; i --){
			wheels.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer("DynamicObjects");
			
			wheels.transform.GetChild(i).transform.GetChild(0).gameObject.layer = LayerMask.NameToLayer("DynamicObjects");
			wheels.transform.GetChild(i).gameObject.AddComponent<Rigidbody>().AddExplosionForce(Random.Range(1000,2000), transform.position, 10, 6);
		}
		rigidbody.AddExplosionForce(100000, transform.position, 10, 6);
		
		// make Explosion
		GameObject _ExplosionEffect;
		_ExplosionEffect = Instantiate(Resources.Load("Explosions/Explosion_Car")) as GameObject;
		_ExplosionEffect.transform.position = GameObject.Find("BodyCollider").transform.position;
		
		Handheld.Vibrate();
	}
	
	void PlayAccelerationSound(){
		// Picks one of the two acceleration clips with roughly equal chance.
		if(Random.Range(0.0f, 1.0f)> 0.5f){
			Debug.Log(1);
			ProjectReferences.SoundManagerRef.AddFxSound(ProjectReferences.SoundManagerRef.Acc1, 1.0f, false);
		}else{
			Debug.Log(2);
			ProjectReferences.SoundManagerRef.AddFxSound(ProjectReferences.SoundManagerRef.Acc2, 1.0f, false);
		}
	}
	
	void Update()
	{
		// This counter is rebuilt each frame by the four WheelActions calls and read below for
		// landing detection.
		wheelsOnAir = 0;
		if(auto){
			inputer.accelerate = 1;
		}else{
			inputer.SetInput();
			
			// Edge-triggered: the clip plays once when acceleration input goes from zero to
			// positive, and is rearmed when the input drops back.
			if(inputer.accelerate >0){
				if(accSoundIsPlaying == false){
					Debug.Log("play acc sound");
					PlayAccelerationSound();
					accSoundIsPlaying = true;
				}
			}else{
				accSoundIsPlaying = false;
			}
			
		}

		// After the last level's finish, stopCar holds the brake; resetting brakeTime every frame
		// keeps it under the 3-second threshold in WheelActions, so the car gets brake torque
		// rather than reverse drive.
		if(stopCar){
			inputer.brake = 1;
			brakeTime = 0;
		}
		CheckCollisions();
		
		// Only the world z component is published; CameraManager reads it as the car's speed along
		// the track.
		carVelocity = rigidbody.velocity.z;
		rigidbody.AddTorque(inputer.tiltAmount * 100000, 0, 0);
		
		
		WheelActions(wheelFL);
		WheelActions(wheelFR);
		WheelActions(wheelRL);
		WheelActions(wheelRR);
		
		// readyToLand arms once all four wheels are off the ground; the landing sound fires on the
		// first frame with at most two wheels airborne, then disarms.
		if(wheelsOnAir == 4){
			readyToLand = true;
		}
		
		if(readyToLand == true && wheelsOnAir<=2 ){
			readyToLand = false;
			ProjectReferences.SoundManagerRef.AddFxSound(ProjectReferences.SoundManagerRef.CarLanding, 1.0f, false);
		}
		
		// Computed after the wheels are driven, so WheelActions compares against the previous
		// frame's RPM.
		engine.RPM = CalcEngineRPM();
		
		if(levelFinish == false){
			if(PopupManager.popupIsActive== false){
				try{
					if(ProjectReferences.SoundManagerRef.engineAudioSource){
						if(!ProjectReferences.SoundManagerRef.engineAudioSource.clip){
							ProjectReferences.SoundManagerRef.engineAudioSource.clip = ProjectReferences.SoundManagerRef.LoadSoundByName("EngineLoop", "Sounds") as AudioClip;
						}

						// Volume and pitch rise with RPM: with maxRPM 1000 and RPM 500, volume is
						// 0.75 times fxVolume and pitch is 0.9 + 0.2 = 1.1; at RPM 0 they are 0.5
						// times fxVolume and 0.9.
						ProjectReferences.SoundManagerRef.engineAudioSource.volume = (0.5f + Mathf.Abs((0.5f/engine.maxRPM)*engine.RPM)) * SoundManager.fxVolume;
						ProjectReferences.SoundManagerRef.engineAudioSource.pitch = 0.9f + Mathf.Abs((0.4f/engine.maxRPM)*engine.RPM);		
					}
				}catch{
				}
				
			}else{
				// While a popup is open the engine is muted; once the finish trigger sets
				// levelFinish, the engine is no longer updated and keeps its last volume.
				ProjectReferences.SoundManagerRef.engineAudioSource.volume = 0;
			}
		}
		

	
		
		
		// transform.rotation.z is the quaternion component, not an angle; it is clamped to ±0.5, y
		// is zeroed to remove yaw, and x and w are kept, which limits roll and prevents turning.
		if(transform.rotation.z > 0.5f){
			newZrotation = 0.5f;
		}else if(transform.rotation.z < -0.5f){
			newZrotation = -0.5f;
		}else{
			newZrotation = transform.rotation.z;
		}
		
		// Pins the car to x = 0 so it moves only in the y-z plane.
		transform.position = new Vector3(0,transform.position.y, transform.position.z);
		transform.rotation = new Quaternion(transform.rotation.x, 0, newZrotation, transform.rotation.w);
		
	}
	
	
	
	/// <summary>
	/// Casts a line from rayCastOrigin to every child of rayCastDestination against the Ground
	/// layer; each crossing line deals damage, so several hits in one frame add up.
	/// </summary>
	void CheckCollisions(){
		for(int i = 0; i<rayCastDestination.childCount; i++){
			if(Physics.Linecast(rayCastOrigin.position, rayCastDestination.GetChild(i).position, 1 << LayerMask.NameToLayer("Ground"))){
				
				// Damage is 30 per second of contact, capped per frame at 0.9 (30 × 0.03): a 0.02
				// s frame costs 0.6 per hit line, and a 0.05 s frame costs 0.9.
				if(Time.deltaTime>0.03f){
					ApplyDamage(0.9f);
				}else{
					ApplyDamage(30.0f*Time.deltaTime);
				}


				Debug.DrawLine(rayCastOrigin.position, rayCastDestination.GetChild(i).position, Color.red);
				
			}else{
				Debug.DrawLine(rayCastOrigin.position, rayCastDestination.GetChild(i).position, Color.green);
			}
		}
	}
	
	/// <summary>
	/// Engine RPM is the mean of the two rear wheel colliders' rpm, so it goes negative when the
	/// rear wheels roll backward.
	/// </summary>
	float CalcEngineRPM()
	{
		return (wheelRL.collider.rpm + wheelRR.collider.rpm) * 0.5f;
	}
	
	void WheelActions(Wheel wheel)
	{
		float torque = 0;
		float brake = 0;
		float distance = 0;
		
		// Drives only while accelerating and below maxRPM; reaching maxRPM cuts torque until RPM
		// falls again.
		if(inputer.accelerate > 0 && engine.RPM < engine.maxRPM){
			torque = engine.force;
		}else{
			torque = 0;
		}
		
		if(inputer.brake > 0){
			// brakeTime grows only on the front-left call, so it advances once per frame, not four
			// times. After more than 3 seconds of braking, the wheels get reverse drive of half
			// engine force instead of brake torque; releasing the brake resets the timer.
			if(wheel == wheelFL)
				brakeTime+=Time.deltaTime;
			
			if(brakeTime>3){
				torque = -engine.force/2;
			}else{
				brake = engine.brakeForce;
			}
		}else{
			brakeTime = 0;
		}
		
		wheel.collider.motorTorque = torque;
		wheel.collider.brakeTorque = brake;
		
		RaycastHit hit;
		
		Vector3 wheelPos = wheel.collider.transform.TransformPoint(wheel.collider.center);
		
		// Casts down from the collider centre as far as full suspension plus radius; a hit places
		// the visible wheel one radius above the contact, otherwise it hangs at full extension and
		// counts as airborne.
		if(Physics.Raycast(wheelPos, -wheel.collider.transform.up, out hit, wheel.collider.suspensionDistance + wheel.collider.radius))
		{
			wheel.transform.position = hit.point + wheel.collider.transform.up * wheel.collider.radius;
			Debug.DrawLine(wheel.collider.transform.position, hit.point + wheel.collider.transform.up * wheel.collider.radius,Color.red);
			distance = Vector3.Distance(wheelPos, hit.point + wheel.collider.transform.up * wheel.collider.radius);
			wheel.isOnAir = false;
		}
		else
		{
			
			wheel.transform.position = wheelPos - wheel.collider.transform.up * wheel.collider.suspensionDistance;
			Debug.DrawLine(wheelPos, wheelPos - wheel.collider.transform.up * wheel.collider.suspensionDistance,Color.red);
			distance = Vector3.Distance(wheelPos, wheelPos - wheel.collider.transform.up * wheel.collider.suspensionDistance);
			
			wheel.isOnAir = true;
			
			wheelsOnAir++;
		}
		
		// Maps suspension travel onto the clip: with suspensionDistance 0.3 and distance 0.15 the
		// status is 50, so clip time is half its length; an airborne wheel, with distance equal to
		// suspensionDistance, gives 0.
		float wheelAnimStatus = 100 - ((distance*100)/wheel.collider.suspensionDistance);
		wheel.anim["Take 001"].time = (wheel.anim["Take 001"].length/100) * wheelAnimStatus;
		
		
		wheel.transform.rotation = wheel.collider.transform.rotation * Quaternion.Euler(wheel.rotationValue, wheel.collider.steerAngle, 0);
		// rpm × 6 converts revolutions per minute to degrees per second (360 / 60).
		wheel.rotationValue += wheel.collider.rpm * 6 * Time.deltaTime;
	}
	
	/// <summary>
	/// An "ObjTrigger" fires once: its collider is disabled, then each child is made non-kinematic
	/// and nudged along +x, so every child needs a Rigidbody.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.tag == "ObjTrigger"){
			Debug.Log("aaaa");
			other.collider.enabled = false;
			
			Debug.Log(other.transform.childCount);
			for(int i = 0; i<other.transform.childCount;i++){
				Debug.Log("bbbb"+other.transform.GetChild(i).GetComponent<Rigidbody>());
				other.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
				other.transform.GetChild(i).GetComponent<Rigidbody>().AddForce(new Vector3(1,0,0));
			}
		}

		
		if(other.tag == "Start"){
			
			// The start trigger calls StartLevel only while auto mode is on.
			if(auto){
				Debug.Log(Time.timeSinceLevelLoad);
				Debug.Log("START LEVEL");
				GameObject.Find("Main Camera").GetComponent<LevelManager>().StartLevel();
			}
		}
		
		// Finishing stops engine audio updates, destroys the trigger so it fires once and flags
		// completion; on the final level the car is also braked to a stop.
		if(other.tag == "Finish"){
			Debug.Log("Finish");
			levelFinish = true;
			Destroy(other.gameObject);
			ProjectReferences.levelComplete = true;
			if(ProjectReferences.currentLevel == ProjectReferences.totalLevels){
				stopCar = true;
			}
		}
		
		// Destroying the other collider makes each metal or box object play its impact sound only
		// once.
		if(other.tag == "metal"){
			Destroy(other.collider);
			ProjectReferences.SoundManagerRef.AddFxSound(ProjectReferences.SoundManagerRef.HitMetal,1.0f, false);
			
		}
		if(other.tag == "box"){
			Destroy(other.collider);
			ProjectReferences.SoundManagerRef.AddFxSound(ProjectReferences.SoundManagerRef.HitBox,1.0f, false);
		}
		
	}
}
