/*
 * Keeps the title-screen camera level with its target along z only, copying the target's z each
 * frame while leaving its own x and y unchanged. Its end-of-level handlers send the same tween
 * requests as CameraManager's.
 */
using UnityEngine;

public class CameraManagerTitle : MonoBehaviour {
	public Transform target;
	public bool lookAtTarget;					// la intrarea in level in timpul numaratoarei
	Vector3 wantedPosition;
	float distance;
	float height;
	float xPoz;
	Vector3 rotation;			
	
	float percent;
	float frames;

	public Transform cameraScript;

	void Start(){
	}
	
	 void Update(){
		// target is never assigned in this class, so it has to be set on the component before the
		// first Update.
		transform.position = new Vector3(transform.position.x, transform.position.y, target.position.z);
	}


	private Vector3 RotateAroundPoint(Vector3 point,Vector3 pivot,Quaternion angle){
		Vector3 vec = point - pivot;
		vec = angle * vec;
		vec += pivot;
		return vec; 
	}

	
	/// <summary>
	/// Same RotateTo request as the two handlers below; only the callback name passed differs.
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
