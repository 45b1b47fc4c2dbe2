/*
 * Positions a chase camera each physics step from the car's forward speed, which it reads from the
 * static CarController.carVelocity and the tuning values in ProjectReferences. While lookAtTarget
 * is set, it only aims at the target and seeds distance from its own height. Otherwise it eases
 * distance toward a speed-proportional value and derives height, side offset and pitch/yaw from
 * the resulting percent. The forward branch snaps straight to the computed pose, while the
 * backward branch blends toward it over maxFrames seconds. The end-of-level handlers pass the
 * camera to a tween with a callback name for each outcome.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	public Transform target;
	public bool lookAtTarget;					// la intrarea in level in timpul numaratoarei
	Vector3 wantedPosition;
	float distance;
	float height;
	float xPoz;
	Vector3 rotation;			

	float percent;
	/// <summary>
	/// frames counts elapsed seconds, since Time.deltaTime is added to it, and is reset to 0
	/// whenever lookAtTarget is set; frames/maxFrames is the blend factor of the backward branch.
	/// </summary>
	float frames;
	float maxFrames;

	void Start(){
		MakeReferences();
	}

	public void MakeReferences(){
		maxFrames = 5f;
		// Finds the car by the scene object name "MainCar"; if no such object exists, the
		// .transform access throws.
		target = GameObject.Find("MainCar").transform;
	}
	
	void FixedUpdate () {
		if(lookAtTarget){
			frames = 0;
			transform.LookAt(target);
			// Seeds distance from the camera's current y, so the first frame after lookAtTarget is
			// cleared eases from there instead of from zero.
			distance = transform.position.y;			//cand e la intrarea in level
		}else{
			if(ProjectReferences.forwardDirection==false){						// BackwardDirection
				if(frames < maxFrames){
					frames += Time.deltaTime;
				}else{
					frames = maxFrames;
				}
				
				// Eases toward a distance proportional to speed, so at half maxSpeed the goal is
				// half maxDistance; the factor cameraSpeed*deltaTime moves it a fraction of the
				// remaining gap each step.
				distance = Mathf.Lerp(distance, (CarController.carVelocity*ProjectReferences.maxDistance)/ProjectReferences.maxSpeed, (ProjectReferences.cameraSpeed * Time.deltaTime));
				
				// Caps distance at maxDistance - minDistance: with maxDistance 10 and minDistance
				// 2, a distance of 9 gives 10 - 9 = 1 < 2, so distance becomes 8 and percent below
				// is 8/8 = 1.
				if(ProjectReferences.maxDistance - distance < ProjectReferences.minDistance){
					distance = ProjectReferences.maxDistance - ProjectReferences.minDistance;
				}
				
				percent = distance/(ProjectReferences.maxDistance-ProjectReferences.minDistance);
				
				height =  (ProjectReferences.maxHeight - ProjectReferences.minHeight) * percent;
				xPoz =  (ProjectReferences.maxXPoz - ProjectReferences.minXPoz) * percent;
				
				rotation.x = ProjectReferences.minRotation.x + ((ProjectReferences.maxRotation.x - ProjectReferences.minRotation.x) * percent);
				rotation.y = ProjectReferences.minRotation.y + ((ProjectReferences.maxRotation.y - ProjectReferences.minRotation.y) * percent);
				
				// Mirrors the interpolated angle within its range: percent 0 first gives
				// minRotation, then min + (max - min) = maxRotation, so the angle runs opposite to
				// the forward branch; rotation.z is never assigned and stays 0.
				rotation.x = ProjectReferences.minRotation.x + (ProjectReferences.maxRotation.x - rotation.x);
				rotation.y = ProjectReferences.minRotation.y + (ProjectReferences.maxRotation.y - rotation.y);
				
				// Offsets are measured back from the maxima, so a larger distance brings the
				// camera closer to the target on each axis.
				wantedPosition = new Vector3(target.transform.position.x + (ProjectReferences.maxDistance - distance), target.transform.position.y + (ProjectReferences.maxHeight - height), target.transform.position.z + (ProjectReferences.maxXPoz - xPoz));
				
				// The blend factor rises from 0 to 1 over maxFrames (5) seconds; once frames
				// reaches maxFrames, the camera lands exactly on the wanted pose each step.
				float posX = Mathf.Lerp(this.transform.position.x, wantedPosition.x, (frames/maxFrames));
				float posY = Mathf.Lerp(this.transform.position.y, wantedPosition.y, (frames/maxFrames));
				float posZ = Mathf.Lerp(this.transform.position.z, wantedPosition.z, (frames/maxFrames));
				
				float rotX = Mathf.Lerp(this.transform.localEulerAngles.x, rotation.x, (frames/maxFrames));
				float rotY = Mathf.Lerp(this.transform.localEulerAngles.y, rotation.y, (frames/maxFrames));
				float rotZ = Mathf.Lerp(this.transform.localEulerAngles.z, rotation.z, (frames/maxFrames));
				
				this.transform.position = new Vector3(posX, posY, posZ);
				this.transform.localEulerAngles = new Vector3(rotX, rotY, rotZ);					
			}else{																//fordwardDirection
				distance = Mathf.Lerp(distance, (CarController.carVelocity*ProjectReferences.maxDistance)/ProjectReferences.maxSpeed, (ProjectReferences.cameraSpeed * Time.deltaTime));
				
				// Clamping to [minDistance, maxDistance] keeps percent in 0-1: with min 2, max 10
				// and distance 5, percent is 3/8 = 0.375, and height is minHeight plus 0.375 of
				// the height range.
				if(distance < ProjectReferences.minDistance){ distance = ProjectReferences.minDistance;}
				if(distance > ProjectReferences.maxDistance){ distance = ProjectReferences.maxDistance;}
				
				percent = (distance - ProjectReferences.minDistance)/(ProjectReferences.maxDistance-ProjectReferences.minDistance); // 0 - 1
				
				height =  ProjectReferences.minHeight + ((ProjectReferences.maxHeight - ProjectReferences.minHeight) * percent);
				xPoz =  ProjectReferences.minXPoz + ((ProjectReferences.maxXPoz - ProjectReferences.minXPoz) * percent);
				
				rotation.x = ProjectReferences.minRotation.x + ((ProjectReferences.maxRotation.x - ProjectReferences.minRotation.x) * percent);
				rotation.y = ProjectReferences.minRotation.y + ((ProjectReferences.maxRotation.y - ProjectReferences.minRotation.y) * percent);
				
				wantedPosition = new Vector3(target.transform.position.x + distance, target.transform.position.y + height, target.transform.position.z + xPoz);
		
				
		
				// No smoothing here: the camera jumps to the computed pose every physics step, so
				// all easing comes from the distance lerp above.
				this.transform.position = wantedPosition;
				this.transform.localEulerAngles = rotation;		
				
			}
		}
	}


	/// <summary>
	/// Rotates point about pivot by moving it into pivot-relative space, applying angle, and moving
	/// it back.
	/// </summary>
	private Vector3 RotateAroundPoint(Vector3 point,Vector3 pivot,Quaternion angle){
		Vector3 vec = point - pivot;
		vec = angle * vec;
		vec += pivot;
		return vec; 
	}


	/// <summary>
	/// The three handlers send the same RotateTo request (values 0, 270, 0, 2 seconds, linear ease)
	/// and differ only in the callback method name passed with this game object.
	/// </summary>
	public void OnLevelEnded(){
		ProjectReferences.CustomTweenRef.CustomTweenType("RotateTo", this.gameObject, 0.0f, 270.0f, 0.0f, 2.0f, iTween.EaseType.linear, false, "OnLevelCompletAnimationEnded", this.gameObject, 0, 0.0f, string.Empty);
	}
	
	public void OnLevelFailed(){
		ProjectReferences.CustomTweenRef.CustomTweenType("RotateTo", this.gameObject, 0.0f, 270.0f, 0.0f, 2.0f, iTween.EaseType.linear, false, "OnLevelFailedAnimationEnded", this.gameObject, 0, 0.0f, string.Empty);
	}
	
	public void OnGameComplete(){
		ProjectReferences.CustomTweenRef.CustomTweenType("RotateTo", this.gameObject, 0.0f, 270.0f, 0.0f, 2.0f, iTween.EaseType.linear, false, "OnGameCompleteAnimationEnded", this.gameObject, 0, 0.0f, string.Empty);
	}


}
