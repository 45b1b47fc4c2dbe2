/*
 * Drives the level-select screen, which shows one zone's levels as paired unlocked and locked
 * objects. Start derives the zone from the current level and marks each slot unlocked or locked,
 * and the first Update writes each slot's records. Next and Previous spin every slot through
 * chained tweens (ContinueRotation1, ContinueRotation2, FinishRotation) that swap the displayed
 * zone midway, and Update stays disabled until the spin ends. Choosing a slot sets the current
 * level, and Start or Back raise ProjectReferences flags for loading.
 */
using UnityEngine;

public class LevelSelectManager : MonoBehaviour {
	public GameObject[] UnlockedLevels;
	public GameObject[] LockedLevels;
	public TextMesh locationText;
	public GameObject SelectedItem;
	public SpriteRenderer[] Leds;
	public Sprite offTexture;
	public Sprite onTexture;
	public Sprite[] bgTextures;
	public SpriteRenderer BG;
	
	private string levelToLoad;
	/// <summary>
	/// Five levels per zone, e.g. level 11 gives (11-1)/5 = 2. Next and Previous keep it between 0
	/// and 2, and it indexes Leds and bgTextures.
	/// </summary>
	private int zoneMultiplier;

	private bool setInitialValues;
	/// <summary>
	/// +1 for Next and -1 for Previous; it sets the turn direction in every stage of the spin.
	/// </summary>
	private int sign;

	private bool showSelect;
	private void Start () {

		zoneMultiplier = (ProjectReferences.currentLevel - 1)/5;

		// LockedLevels is indexed with UnlockedLevels' bounds, so the two arrays pair slot for
		// slot.
		for(int count = 0; count < UnlockedLevels.Length; count++){
			UnlockedLevels[count].AddComponent<RotatingComponent> ();
			LockedLevels[count].AddComponent<LockedComponent>();
		}
		ActivateLevels();
		ActivateButtons();
	}

	private void ActivateButtons(){
		for(int count = 0; count < Leds.Length; count ++){
			Leds[count].sprite = offTexture;
		}
		
		Leds[zoneMultiplier].sprite = onTexture;
		BG.sprite = bgTextures[zoneMultiplier];
	}
	
	private void ActivateLevels(){
		for(int count = 0; count < UnlockedLevels.Length; count++){
			// Slot count maps to level count+1+5*zone, e.g. zone 1 with playableLevel 8 unlocks
			// slots 0-2 (levels 6-8) and locks slots 3 and 4.
			if(count+1+(5*zoneMultiplier) <= ProjectReferences.playableLevel){
				UnlockedLevels[count].GetComponent<RotatingComponent>().SetActiveState(true);
				LockedLevels[count].GetComponent<LockedComponent>().SetActiveState(false);
			}else{
				UnlockedLevels[count].GetComponent<RotatingComponent>().SetActiveState(false);
				LockedLevels[count].GetComponent<LockedComponent>().SetActiveState(true);
			}
		}
	}
	
	
	private void Update () {

		if(setInitialValues == false){
			setInitialValues = true;
			WriteValues();
		}

		if(ProjectReferences.ClickManagerRef.ButtonReleased()|| Input.GetKeyDown(KeyCode.Escape)){
			Debug.Log(ProjectReferences.ClickManagerRef.GetClickedObjName());
			if(zoneMultiplier < 2 && ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_NextLevel"){
				// Disabling blocks further clicks during the spin, and FinishRotation turns it
				// back on.
				enabled = false;
				ProjectReferences.SoundManagerRef.AddFxSound("Button_LevelSelect",1f,false);
				SelectedItem.SetActive(false);
				showSelect = false;
				Debug.Log("next" + UnlockedLevels.Length);
				// The zone changes before the spin starts, but slot contents are rewritten only
				// midway, in ContinueRotation2.
				zoneMultiplier++;
				ActivateButtons();
				sign = 1;
				for(int count = 0; count < UnlockedLevels.Length; count ++){
					// Each slot starts 0.1 s after the previous one and turns by
					// (65*sign+12*count)/360, e.g. slot 2 on Next gives 89/360. Only the unlocked
					// object's tween calls back here, passing its slot index.
					ProjectReferences.CustomTweenRef.CustomTweenType("RotateBy",UnlockedLevels[count],0,(65f *sign + 12 *count )/360f,0f,0.18055555f,iTween.EaseType.linear,false,"ContinueRotation1",this.gameObject,count,count*0.1f,string.Empty);
					ProjectReferences.CustomTweenRef.CustomTweenType("RotateBy",LockedLevels[count],0,(65f *sign + 12 *count )/360f,0f,0.18055555f,iTween.EaseType.linear,false,"OnCompleteTween",null,0,count*0.1f,string.Empty);
				}
			}
			if( zoneMultiplier > 0 && ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_PreviousLevel"){
				enabled = false;
				ProjectReferences.SoundManagerRef.AddFxSound("Button_LevelSelect",1f,false);
				SelectedItem.SetActive(false);
				showSelect = false;
				Debug.Log("next" + UnlockedLevels.Length);
				zoneMultiplier--;
				sign = -1;
				ActivateButtons();
				for(int count = 0; count < UnlockedLevels.Length; count ++){
					// Previous uses 114 as the base instead of 65, with sign -1, e.g. slot 0 gives
					// -114/360.
					ProjectReferences.CustomTweenRef.CustomTweenType("RotateBy",UnlockedLevels[count],0,(114f *sign + 12 *count )/360f,0f,0.18055555f,iTween.EaseType.linear,false,"ContinueRotation1",this.gameObject,count,count*0.1f,string.Empty);
					ProjectReferences.CustomTweenRef.CustomTweenType("RotateBy",LockedLevels[count],0,(114f *sign + 12 *count )/360f,0f,0.18055555f,iTween.EaseType.linear,false,"OnCompleteTween",null,0,count*0.1f,string.Empty);
				}	
			}
			
			if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Slot"){
				ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD",1f,false);
				showSelect = true;
				SelectedItem.SetActive(true);
				// The level number comes from the clicked slot's parent, and the selection marker
				// moves onto that slot.
				ProjectReferences.currentLevel = ProjectReferences.ClickManagerRef.GetClickedGameObject().transform.parent.GetComponent<RotatingComponent>().GetLevelName();
				SelectedItem.transform.position = ProjectReferences.ClickManagerRef.GetClickedGameObject().transform.parent.position;
			}
			
			if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_StartGame"){
				ProjectReferences.SoundManagerRef.AddFxSound("Button_Arrows",1f,false);
				ProjectReferences.SoundManagerRef.FadeOutLoop();
				//if only 1 level selected then search file with only 1 0				
				if(ProjectReferences.currentLevel < 10)
					levelToLoad = "Level_0" + ProjectReferences.currentLevel;
				else
					levelToLoad = "Level_" + ProjectReferences.currentLevel;
				// The name, e.g. Level_04 for level 4, is handed over together with the loadLevel
				// flag.
				ProjectReferences.levelToLoad = levelToLoad;
				ProjectReferences.loadLevel = true;
			}
			
			// Escape also counts as Back here.
			if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_Back" || Input.GetKeyDown(KeyCode.Escape)){
				ProjectReferences.SoundManagerRef.AddFxSound("Button_Arrows",1f,false);
				ProjectReferences.SoundManagerRef.FadeOutLoop();
				ProjectReferences.destroyCurrentLevel = true;
				ProjectReferences.showTitleScreen = true;
				ProjectReferences.loadTitle = true;
			}
		}
	}

	void ContinueRotation1(int param){
		// Midway through the spin the slot texts are cleared, and another half turn in the same
		// direction leads into ContinueRotation2.
		UnlockedLevels[param].GetComponent<RotatingComponent>().DeactivateItems(false);
		ChangeValuesUnlocked(param,string.Empty,string.Empty,string.Empty,string.Empty,Color.magenta);
		ChangeValuesLocked (param,string.Empty);
		ProjectReferences.CustomTweenRef.CustomTweenType("RotateBy",UnlockedLevels[param],0,(180f * sign)/360f,0f,0.5f,iTween.EaseType.linear,false,"ContinueRotation2",this.gameObject,param, 0,string.Empty);
		ProjectReferences.CustomTweenRef.CustomTweenType("RotateBy",LockedLevels[param],0,(180f * sign)/360f,0f,0.5f,iTween.EaseType.linear,false,"OnCompleteTween",null,0,0,string.Empty);
	}
	
	void ContinueRotation2(int param){
		// Slots now show the new zone's state and records before the last turn.
		ActivateLevels();
		WriteValues();
		if(sign > 0){
			// A forward spin ends on a full turn, taking (360 - y)/360 of a turn in as many
			// seconds, e.g. y = 300 gives 60/360, about 0.17 s.
			ProjectReferences.CustomTweenRef.CustomTweenType("RotateBy",UnlockedLevels[param],0,(360 - UnlockedLevels[param].transform.eulerAngles.y)/360,0f,((360 - UnlockedLevels[param].transform.eulerAngles.y)/360)*1f,iTween.EaseType.linear,false,"FinishRotation",this.gameObject,param, 0,string.Empty);
			// The locked object uses the unlocked one's angle, so both land together.
			ProjectReferences.CustomTweenRef.CustomTweenType("RotateBy",LockedLevels[param],0,(360 - UnlockedLevels[param].transform.eulerAngles.y)/360,0f,((360 - UnlockedLevels[param].transform.eulerAngles.y)/360)*1f,iTween.EaseType.linear,false,"OnCompleteTween",null,0,0,string.Empty);
		}else{
			// A backward spin returns y to 0 by turning -y/360.
			ProjectReferences.CustomTweenRef.CustomTweenType("RotateBy",UnlockedLevels[param],0,-UnlockedLevels[param].transform.eulerAngles.y/360,0f,(UnlockedLevels[param].transform.eulerAngles.y/360)*1f,iTween.EaseType.linear,false,"FinishRotation",this.gameObject,param, 0,string.Empty);
			ProjectReferences.CustomTweenRef.CustomTweenType("RotateBy",LockedLevels[param],0,-UnlockedLevels[param].transform.eulerAngles.y/360,0f,(UnlockedLevels[param].transform.eulerAngles.y/360)*1f,iTween.EaseType.linear,false,"OnCompleteTween",null,0,0,string.Empty);
		
		}
		 
	}

	void FinishRotation(int param){
		// This runs once per slot, so the first slot to finish re-enables clicks; the marker
		// reappears only if a level is selected.
		enabled = true; 
		if(showSelect)
		SelectedItem.SetActive(true);


	}

	void ChangeValuesUnlocked(int levelPosition,string amo, string health, string time, string unlockNumber,Color c){

		UnlockedLevels[levelPosition].GetComponent<RotatingComponent>().MakeReferences();
		UnlockedLevels[levelPosition].GetComponent<RotatingComponent>().setAmo(amo);
		UnlockedLevels[levelPosition].GetComponent<RotatingComponent>().setHealth(health);
		UnlockedLevels[levelPosition].GetComponent<RotatingComponent>().setTime(time,c);
		UnlockedLevels[levelPosition].GetComponent<RotatingComponent>().setUnlock(unlockNumber);

}

	void ChangeValuesLocked(int levelPosition, string levelNumber){
		LockedLevels[levelPosition]	.GetComponent<LockedComponent>().MakeReferences();
		LockedLevels[levelPosition].GetComponent<LockedComponent>().SetLevelNumber(levelNumber);

	}
	
	void WriteValues(){
		for(int count = 0; count < UnlockedLevels.Length; count++){
			int levelNumber = count+1+(5*zoneMultiplier);
			// Marks the current level when it lies in the zone on display.
			if(levelNumber == ProjectReferences.currentLevel){
				SelectedItem.transform.position = UnlockedLevels[count].transform.position;
				showSelect = true;
			}
			
			Color c;
			
			// A best time above the level's limit is shown in red.
			if(ProjectReferences.levelTime[levelNumber] > ProjectReferences.maxLevelTime[levelNumber])
				c= Color.red;
			else
				c = Color.magenta;
			
			// Record arrays are indexed by level number, not by slot, so they need room for the
			// highest level shown.
			ChangeValuesUnlocked(count,string.Empty + ProjectReferences.levelBullets[levelNumber], string.Empty + (int)ProjectReferences.levelDamage[levelNumber],string.Empty + ProjectReferences.TimeManagerRef.GetFormatedTime(ProjectReferences.levelTime[levelNumber]),string.Empty + levelNumber,c);
			ChangeValuesLocked(count,string.Empty + levelNumber);
		}
	
		// The zone title is localized, upper-cased and its mesh resized.
		TextManager.GetTextWithFormatedMesh ("id_zone" + (zoneMultiplier),locationText, ProjectReferences.SuportedFontsRef.fontGui,0.15f, 0, true);
		locationText.text = locationText.text.ToUpper ();
		TextManager.ResizeMesh(locationText);
	}
}
