/*
 * Drives the in-game HUD: a zone label with the running clock, plus health, cooldown and time bars
 * scaled along x from static values that other components hold. Start reads the level's time
 * window once, Update redraws every element each frame, and once clicks are allowed the menu
 * button or Escape opens the pause popup. When the time bar drops below zero it sets
 * LevelManager.timeExpired, which LevelManager reads.
 */
using UnityEngine;

public class InGameInterface : MonoBehaviour {
	public TextMesh levelTime;
	public Transform healthBar;
	public Transform coolDownBar;
	public Transform timeBar;

	private int zone = 0;
	private float prevTimeZone = 0;
	private float totalTimeZone = 0;
	private float currentTime;

	private bool permitClick;
	private bool gameActive;

	private void Start () {
		ProjectReferences.GameManagerRef.CalculateLevelTimes(ProjectReferences.currentLevel,out prevTimeZone,out totalTimeZone, true);
		currentTime = prevTimeZone;
		// Five levels per zone, e.g. level 7 gives (7-1)/5 = 1, which picks the zone label key.
		zone=(ProjectReferences.currentLevel-1)/5;

		// Levels 1 to 5 lose the cooldown bar and shoot button; updateCoolDown checks the same
		// bound, so it never touches the destroyed bar.
		if (ProjectReferences.currentLevel < 6) {
			Destroy(coolDownBar.parent.gameObject);
			Destroy(GameObject.Find("Button_Shoot"));
		}
	}

	private void Update(){
		if(gameActive){
			if(permitClick)
				if(ProjectReferences.ClickManagerRef.ButtonReleased() || Input.GetKeyDown(KeyCode.Escape)){
					if(ProjectReferences.ClickManagerRef.GetClickedObjName()=="MenuButton" || Input.GetKeyDown(KeyCode.Escape)){
						// The popup is not raised while a tutorial instance is in the scene.
						if(!GameObject.Find("Tutorial(Clone)")){
							ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD",1f,false);
							ProjectReferences.showInGamePopup = true;
						}
					}
				}
		}else{
			// The first frame only arms the HUD; PermitClick allows menu clicks 0.5 s later.
			gameActive = true;
			Invoke("PermitClick",0.5f);
		}
		UpdateTime();
		UpdateHealth();
		updateCoolDown();
		UpdateTimeBar ();
	}


	void PermitClick(){
		permitClick = true;
	}

	private void updateCoolDown(){
		if(ProjectReferences.currentLevel > 5)
			coolDownBar.localScale = new Vector3( GunManager.coolDown/100f,1,1);
	}

	private void UpdateHealth(){
		if(CarController.life < 0)
			healthBar.localScale = new Vector3( 0,1,1);
		else
			healthBar.localScale = new Vector3( CarController.life/100f,1,1);

	}

	private void UpdateTimeBar(){
		currentTime = prevTimeZone + ProjectReferences.TimeManagerRef.GetFloatTime();

		// The bar shrinks from 1 toward 0 over the zone window, e.g. prev 60, elapsed 30 and total
		// 120 give 1 - 90/120 = 0.25.
		timeBar.localScale = new Vector3(1-(currentTime/totalTimeZone),1,1);

		if(timeBar.localScale.x < 0.0f){
			LevelManager.timeExpired = true;
			timeBar.localScale = new Vector3( 0,1,1);
		}
	}

	private void UpdateTime(){
		TextManager.GetTextWithFormatedMesh ("id_zone" + zone,levelTime, ProjectReferences.SuportedFontsRef.fontInterfete,0.1f, 0, true);
		levelTime.text = levelTime.text.ToUpper ();

		levelTime.text += ": " + ProjectReferences.TimeManagerRef.GetFormatedTime();		
	}

	public void DisableInGameInterface(){
		enabled = false;
	}
	
	public void EnableInGameInterface(){
		enabled = true;
	}
}
