using UnityEngine;

/// <summary>
/// Decides at spawn whether it will hit an explosive target. A hit bullet flies until it passes the
/// hit point's z.
/// </summary>
public class Bullet : MonoBehaviour {
	
	private float speed;
	private bool objWasHit = false;
	private Vector3 hitPoint;
	private float distanceToTarget;
	private GameObject hitObject;
	
	// Use this for initialization
	void Start () {
		ProjectReferences.totalBulets++;
		speed = 100;
		
		// Construct a ray from the current location going foward
		Ray ray = new Ray(transform.position, transform.up);
			
		// Distance the ray will project
		float distance = 100f;
		float distanceToObstacle = 0; 
		RaycastHit hitNormal;
		RaycastHit hitExplosion;
		
		// Do the raycast forweards to see if we hit an interactive item
		if (Physics.Raycast(ray, out hitExplosion, distance, 1 << LayerMask.NameToLayer("Explosions")))
		{
			distanceToObstacle = Vector3.Distance(transform.position, hitExplosion.point);
			
			// This ray is limited to the distance to the explosive, so ground blocks the shot only
			// when it lies between the bullet and the target.
			if (Physics.Raycast(ray, out hitNormal, distanceToObstacle, 1 << LayerMask.NameToLayer("Ground")))
			{
				Debug.Log(hitNormal.collider.name);
				objWasHit = false;

				//red
				Debug.DrawRay(ray.origin, ray.direction * distance, Color.red);
				// Bullets that miss or are blocked are destroyed after 1 second.
				Destroy(gameObject, 1);
			}
			else
			{
				//green
				Debug.DrawRay(ray.origin, ray.direction * distance, Color.green);
				
				objWasHit = true;
				hitPoint = hitExplosion.point;
				hitObject = hitExplosion.collider.gameObject;
				
				// The target must have an Explosion component. ObjectHit is called at spawn;
				// StartExplosion is called only when the bullet arrives.
				hitObject.GetComponent<Explosion>().ObjectHit();
			}
			

		}
		else
		{
			objWasHit = false;
			
			//blue
			Debug.DrawRay(ray.origin, ray.direction * distance, Color.blue);
			Destroy(gameObject, 1);
		}
	}
	
	void Update () {	
		if(objWasHit)
		{
			// Arrival compares z only, so this assumes the bullet travels toward +z. At speed 100
			// and 60 fps it moves about 1.67 units per frame, so it can overshoot by up to one
			// frame.
			if(transform.position.z >= hitPoint.z)
			{
				Destroy(gameObject);
				
				hitObject.GetComponent<Explosion>().StartExplosion();
			}
		}

		// Move bullet forward.
		transform.Translate(0f, speed * Time.deltaTime, 0f, Space.Self);
	}
}
