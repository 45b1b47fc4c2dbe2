/*
 * Drives the car's mounted guns: twin small guns from upgrade 2, and a large animated minigun at
 * upgrade 3. Start derives the upgrade from the current level and destroys scene objects that
 * upgrade does not use. Update reads the fire input each frame and runs the big gun's animation
 * states and the small guns' shooting. Both share the static coolDown heat gauge, which firing
 * drains and idling refills.
 */
using UnityEngine;

public class GunManager : MonoBehaviour {


	public Transform animationHolder;

	public GameObject mainBullet;
	public GameObject muzzleFlash;

	public GameObject smallBullet1;
	public GameObject smallFlash1;

	public GameObject smallBullet2;
	public GameObject smallFlash2;

	bool fire;
	bool isPause;
	bool isStart;
	bool isEnd;
	bool isLoop;

    /// <summary>
    /// Shared by every GunManager and reset to 100 in Start. 100 is full, and firing drains
    /// coolDownSpeed per second.
    /// </summary>
    static public float coolDown = 100;
	float fireRate;
	float currentTime;
    float currentTime1;
    float currentTime2;
    bool isShooting;
    float coolDownSpeed = 35;
	// Use this for initialization
	void Start () {
		coolDown = 100;		
		// The upgrade only rises with level: above 1 gives 1, above 5 gives 2 and above 10 gives
		// 3. At level 1 the stored value stays as it was.
		if(ProjectReferences.currentLevel > 1) {
			ProjectReferences.currentCarUpgrade = 1;
		}
		if(ProjectReferences.currentLevel > 5) {
			ProjectReferences.currentCarUpgrade = 2;
		}
		if(ProjectReferences.currentLevel > 10) {
			ProjectReferences.currentCarUpgrade = 3;
			ProjectReferences.SoundManagerRef.AddMinigunSound("Minigun_Loop", true);
		}
			if(	Application.loadedLevelName != "TitleScreen" ) {
				if(ProjectReferences.currentCarUpgrade == 0) {
					
					Debug.Log("upgrade 0");
					Destroy(GameObject.Find ("Stationwagen_MinigunSupport"));
					Destroy(GameObject.Find ("Upgrade1"));
					Destroy(GameObject.Find ("Upgrade2"));
					// Upgrades 0 and 1 use no guns driven here, so the component disables itself
					// and Update stops running. Start still runs the lines below.
					this.enabled = false;
				}
				
				if(ProjectReferences.currentCarUpgrade == 1) {
					Debug.Log("upgrade 1");
					Destroy(GameObject.Find ("Stationwagen_MinigunSupport"));
					Destroy(GameObject.Find ("Upgrade2"));
					this.enabled = false;
				}
				
				if(ProjectReferences.currentCarUpgrade == 2) {
					
					Debug.Log("upgrade 0");
					Destroy(GameObject.Find ("Stationwagen_MinigunSupport"));
				}
				
			}

		isPause = true;
		fireRate = 0.1f;
		// Starting the second gun's timer half a period ahead (0.05 s with fireRate 0.1) staggers
		// it, so the two small guns fire alternately rather than together.
		currentTime2 = fireRate/2;
		muzzleFlash.SetActive(false);
		smallFlash1.SetActive(false);
		smallFlash2.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
		InputManager.GetFireState(out fire);

        // The big gun keeps no heat of its own. coolDown changes only in the small-gun block
        // below, which also runs at upgrade 3.
        if (ProjectReferences.currentCarUpgrade == 3)
        {
            if (isShooting)
            {
                if (coolDown > 0)
                {
                    ShootBigGun();
                }
                else
                {

                }
            }
            else if (coolDown > 20)
            {
                ShootBigGun();
            }
            else if (isLoop || isStart)
			{
				if (!animationHolder.animation.isPlaying) {
					if(ProjectReferences.SoundManagerRef.minigunAudioSource.isPlaying)
					{
						ProjectReferences.SoundManagerRef.PauseMinigunSound();
					}
					isLoop = false;
					isStart = false;
					animationHolder.animation.Play ("Shoot_End", PlayMode.StopAll);
					ProjectReferences.SoundManagerRef.AddFxSound(ProjectReferences.SoundManagerRef.MinigunEnd, 1, false);
				}
			} 
			else if(!animationHolder.animation.isPlaying)
			{
				isPause = true;
			}
		}
		
		// Heat hysteresis: while shooting, firing goes on until coolDown reaches 0, and after that
		// it resumes only above 20. At 35 per second a full gauge empties in about 2.9 s, and
		// refilling at 17.5 per second takes about 1.1 s to climb from 0 past 20.
		if (ProjectReferences.currentCarUpgrade >= 2) {
			if (isShooting) {
				if (coolDown > 0) {
					ShootSmallGun ();	
				} else {
					isShooting = false;
				}
			} else if (coolDown > 20) {
				ShootSmallGun ();	
			} else {
				coolDown += Time.deltaTime * coolDownSpeed / 2;
				if(coolDown > 100) {
					coolDown = 100;
				}
			}
		}
	}

	void ShootSmallGun(){
		if(fire){
			isShooting = true;
			coolDown -= Time.deltaTime * coolDownSpeed;
			currentTime1 += Time.deltaTime;
			if(currentTime1 > fireRate){
				InstantiateSmallBullet1();
				currentTime1 = 0;
			}
			
			currentTime2+= Time.deltaTime;
			if(currentTime2 > fireRate){
				InstantiateSmallBullet2();
				currentTime2 = 0;
			}
			
		} else {
			coolDown += Time.deltaTime * coolDownSpeed /2;
			if(coolDown > 100) {
				coolDown = 100;
			}
			isShooting = false;
		}
		
	}

	void ShootBigGun(){
		if(fire){
			
			// Nothing started and no clip playing means the gun is idle, so isPause is restored to
			// allow a fresh start.
			if(!isPause && !isStart && !isLoop && !animationHolder.animation.isPlaying){
				isPause = true;
			}
			
			if(isPause){
				Debug.Log ("Start animation");
				
				// currentTime starts at fireRate so the first bullet fires on the first looping
				// frame instead of one period later.
				currentTime = fireRate;
				isPause = false;
				isStart = true;
				animationHolder.animation.Play ("Shoot_Start", PlayMode.StopAll);
				ProjectReferences.SoundManagerRef.AddFxSound(ProjectReferences.SoundManagerRef.MinigunStart, 1, false);
			}
			// States advance as each clip finishes: Shoot_Start, then Shoot_Loop repeated while
			// firing, then Shoot_End after release, and back to isPause once nothing plays.
			if(isStart && !animationHolder.animation.isPlaying){
				isStart = false;
				isLoop = true;
				animationHolder.animation.Play ("Shoot_Loop", PlayMode.StopAll);
				if(!ProjectReferences.SoundManagerRef.minigunAudioSource.isPlaying)
				{
					ProjectReferences.SoundManagerRef.PlayMinigunSound();
				}
			}
			if(isLoop){
				currentTime += Time.deltaTime;
				if(currentTime > fireRate){
					InstantiateBullet();
					currentTime = 0;
				}
				if(!animationHolder.animation.isPlaying){
					animationHolder.animation.Play ("Shoot_Loop", PlayMode.StopAll);
					if(!ProjectReferences.SoundManagerRef.minigunAudioSource.isPlaying)
					{
						ProjectReferences.SoundManagerRef.PlayMinigunSound();
					}
				}
			}
			
		} else if(isLoop || isStart){
			if(!animationHolder.animation.isPlaying){
				if(ProjectReferences.SoundManagerRef.minigunAudioSource.isPlaying)
				{
					ProjectReferences.SoundManagerRef.PauseMinigunSound();
				}
				isLoop = false;
				isStart = false;
				animationHolder.animation.Play ("Shoot_End", PlayMode.StopAll);
				ProjectReferences.SoundManagerRef.AddFxSound(ProjectReferences.SoundManagerRef.MinigunEnd, 1, false);
			}
		} else if(!animationHolder.animation.isPlaying){
			isPause = true;
		}
	}
	
	
	
	void InstantiateBullet(){
		
		GameObject temp = (GameObject)Instantiate (mainBullet);
		temp.transform.position = mainBullet.transform.position;
		// Random.Range with ints excludes its maximum, so each bullet tilts by -3 or -2 degrees on
		// x.
		temp.transform.eulerAngles = new Vector3(mainBullet.transform.eulerAngles.x + Random.Range(-3, -1), mainBullet.transform.eulerAngles.y ,mainBullet.transform.eulerAngles.z);
		temp.GetComponent<Bullet>().enabled = true;
		
		muzzleFlash.SetActive(true);
		// Invoke calls by method name, so renaming DisableFlash would leave the flash on. The
		// flash shows for 0.05 s.
		Invoke ("DisableFlash", 0.05f);
	}
	
	void InstantiateSmallBullet1(){
		
		ProjectReferences.SoundManagerRef.AddFxSound(ProjectReferences.SoundManagerRef.Bullet, 1, false);
		GameObject temp = (GameObject)Instantiate (smallBullet1);
		temp.transform.position = smallBullet1.transform.position;
		temp.transform.eulerAngles = new Vector3(smallBullet1.transform.eulerAngles.x + Random.Range(-3, -1), smallBullet1.transform.eulerAngles.y ,smallBullet1.transform.eulerAngles.z);
		temp.GetComponent<Bullet>().enabled = true;
		temp.transform.GetChild(0).renderer.enabled = true;
		smallFlash1.SetActive(true);
		Invoke ("DisableSmallFlash1", 0.05f);
	}
	
	void InstantiateSmallBullet2(){
		
		GameObject temp = (GameObject)Instantiate (smallBullet2);
		temp.transform.position = smallBullet2.transform.position;
		temp.transform.eulerAngles = new Vector3(smallBullet2.transform.eulerAngles.x + Random.Range(-3, -1), smallBullet2.transform.eulerAngles.y ,smallBullet2.transform.eulerAngles.z);
		temp.GetComponent<Bullet>().enabled = true;
		temp.transform.GetChild(0).renderer.enabled = true;
		smallFlash2.SetActive(true);
		Invoke ("DisableSmallFlash2", 0.05f);
	}

	void DisableSmallFlash2(){
		smallFlash2.SetActive(false);
	}
	
	void DisableSmallFlash1(){
		smallFlash1.SetActive(false);
	}

	void DisableFlash(){
		muzzleFlash.SetActive(false);
	}
}
