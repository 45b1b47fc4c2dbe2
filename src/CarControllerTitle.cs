/*
 * A reduced car controller for the title screen: it always accelerates, samples input only once in
 * Awake, and has no damage, sounds or triggers. Each frame it drives the four wheel colliders,
 * positions and animates the visible wheels from suspension raycasts, and publishes its own static
 * carVelocity. It also forces the body to x = 0 with a fixed yaw of 180 degrees.
 */
using UnityEngine;

public class CarControllerTitle : MonoBehaviour {
	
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
	
	
	void Awake()
	{
		rigidbody.centerOfMass = transform.FindChild("CenterOfMass").transform.localPosition;
		
		inputer = new Inputer();
		
		// life is static and reset to 100 here, though nothing in this class lowers it.
		life = 100;
		
		
		wheelFL.anim.Play();
		wheelFL.anim["Take 001"].speed = 0;
		
		wheelFR.anim.Play();
		wheelFR.anim["Take 001"].speed = 0;
		
		wheelRL.anim.Play();
		wheelRL.anim["Take 001"].speed = 0;
		
		wheelRR.anim.Play();
		wheelRR.anim["Take 001"].speed = 0;
		
		
		// Input is sampled only here, so brake keeps its startup value for the object's lifetime;
		// accelerate is overwritten every frame.
		inputer.SetInput();
	}
	
	float brakeTime;
	public static float life;
	int wheelsOnAir;
	bool readyToLand;
	bool levelFinish;
	
	void Update()
	{
		wheelsOnAir = 0;
		// Forced on each frame; torque still stops whenever RPM reaches engine.maxRPM.
		inputer.accelerate = 1;
		
		carVelocity = rigidbody.velocity.z;
		
		WheelActions(wheelFL);
		WheelActions(wheelFR);
		WheelActions(wheelRL);
		WheelActions(wheelRR);
		
		// Computed after the wheels are driven, so WheelActions compares against the previous
		// frame's RPM.
		engine.RPM = CalcEngineRPM();
		
		transform.position = new Vector3(0,transform.position.y, transform.position.z);
		// Yaw is held at 180 degrees while pitch and roll stay free.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, 180.0f, transform.eulerAngles.z);
	}
	
	float CalcEngineRPM()
	{
		return (wheelRL.collider.rpm + wheelRR.collider.rpm) * 0.5f;
	}
	
	void WheelActions(Wheel wheel)
	{
		float torque = 0;
		float brake = 0;
		float distance = 0;
		
		if(inputer.accelerate > 0 && engine.RPM < engine.maxRPM){
			torque = engine.force;
		}else{
			torque = 0;
		}
		// There is no timed switch to reverse drive here: any brake input simply applies
		// brakeForce on each wheel.
		if(inputer.brake > 0){
			brake = engine.brakeForce;
		}
		
		wheel.collider.motorTorque = torque;
		wheel.collider.brakeTorque = brake;
		RaycastHit hit;
		Vector3 wheelPos = wheel.collider.transform.TransformPoint(wheel.collider.center);
		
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
		
		// Half of suspensionDistance travelled gives a status of 50 and a clip time of half its
		// length; an airborne wheel gives 0.
		float wheelAnimStatus = 100 - ((distance*100)/wheel.collider.suspensionDistance);
		wheel.anim["Take 001"].time = (wheel.anim["Take 001"].length/100) * wheelAnimStatus;
		
		wheel.transform.rotation = wheel.collider.transform.rotation * Quaternion.Euler(wheel.rotationValue, wheel.collider.steerAngle, 0);
		// rpm × 6 turns revolutions per minute into degrees per second, so the wheel mesh spins
		// with its collider.
		wheel.rotationValue += wheel.collider.rpm * 6 * Time.deltaTime;
	}	
}
