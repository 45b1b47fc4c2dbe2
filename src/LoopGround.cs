/*
 * Leapfrogs two ground pieces under a car. When the car starts moving away from currentGround, the
 * other piece is placed 100 units lower on z and the two pieces swap roles.
 */
using UnityEngine;

public class LoopGround : MonoBehaviour {

	public Transform Car;
	public Transform movableGround;
	public Transform currentGround;
	Transform Temp;
	bool canBeMoved;
	bool moveIsAllowed;
	float oldDistance;
	float newDistance;

	// Use this for initialization
	void Start () {
		oldDistance = 1000;
		newDistance = 0;
		moveIsAllowed = true;
	}
	
	// Update is called once per frame
	void Update () {
	newDistance = Vector3.Distance(currentGround.position,Car.position);
	// A distance that grows compared with last frame triggers the move; for example, readings 20,
	// 10, 12 trigger at 12.
	if(oldDistance < newDistance)
			{
				canBeMoved=true;
			}

	if(canBeMoved)
		{
		if(moveIsAllowed)
			{
			movableGround.transform.position = new Vector3 (currentGround.transform.position.x,currentGround.transform.position.y,currentGround.transform.position.z-100);	
			Temp = currentGround;
			currentGround = movableGround;
			movableGround = Temp;
			canBeMoved=false;
			// Reset high so the first comparison after the swap cannot trigger again.
			oldDistance=1000;
			}
		}
		
	else
		{
		oldDistance = newDistance;
		}
		
	
	}
}
