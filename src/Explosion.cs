/*
 * Trigger obstacle that knocks the player's car away, damages it and spawns an explosion prefab
 * loaded from Resources by the enum member's name.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	public enum explosionType{
		Explosion_Fire,
		Explosion_Dirt
	}

	private bool isHit;
	private int realHits;

	public int maxHits;
	public float carDamange;

	public explosionType explosion;

	// Use this for initialization
	void Start () {
		realHits = maxHits;
	}

	public void ObjectHit(){
		maxHits--;
		if(maxHits<=0){
			GetComponent<Collider>().enabled = false;
		}
	}
	
	public void StartExplosion(){

		realHits--;
		if(realHits <= 0){
			Debug.Log ("start explosion");
			// The path is "Explosions/" plus the enum name, such as Explosions/Explosion_Dirt, so
			// prefab names must match the enum members.
			GameObject temp = (GameObject)Instantiate(Resources.Load("Explosions/" + explosion.ToString()));
			temp.transform.position = gameObject.transform.parent.position;
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			GetComponent<Collider>().enabled = false;
			// Setting realHits to 1 makes the decrement in StartExplosion reach 0, so the
			// explosion spawns on this hit whatever maxHits is.
			realHits = 1;
			other.GetComponent<Collider>().transform.parent.GetComponent<Rigidbody>().AddExplosionForce(1000000,other.GetComponent<Collider>().gameObject.transform.position,10, 6);
			
			other.GetComponent<Collider>().transform.parent.gameObject.GetComponent<CarController>().ApplyDamage(carDamange);
			
			StartExplosion();
			CarController.currentDamage +=  other.GetComponent<Collider>().name;
		}
	}

}
