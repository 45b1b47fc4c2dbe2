/*
 * Spawned blast that plays the explode sound and activates its children. It then pushes each
 * rigidbody within radius away from its center and destroys itself after two seconds.
 */
using UnityEngine;

public class ExplosionBlast : MonoBehaviour
{
    public int force = 3;
	public int radius = 10;

	void Start ()
	{
		ProjectReferences.SoundManagerRef.AddFxSound(ProjectReferences.SoundManagerRef.Explode, 1, false);
		for(int i=0; i< transform.childCount; i++){
			transform.GetChild(i).gameObject.SetActive(true);
		}

		Vector3 pos = transform.position;

		Collider[] colliders = Physics.OverlapSphere(pos, radius);
		
		foreach(Collider col in colliders)
		{
			if(col.rigidbody)
				col.rigidbody.AddExplosionForce(force, pos, radius, 6);
		}
		Destroy(gameObject, 2);
	}

}
