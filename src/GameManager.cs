/*
 * Persistent controller for game flow. Start keeps the screen awake, keeps this object across
 * scene loads and calls ProjectReferences.MakeReferences. Other code then requests screens by
 * raising static flags on ProjectReferences, and Update turns each raised flag into a
 * LoadNewInterface or LoadPopup call and clears it. DeterminePlayableLevel and MakeDecision decide
 * where the player goes next. They treat levels as zones of five, and a zone's summed times from
 * CalculateLevelTimes must be below its summed maximum to unlock the next zone.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		DontDestroyOnLoad (gameObject);
		
		ProjectReferences.MakeReferences();

		Debug.Log ("BBBBBBBBBBBBBBBBBBBBBBBBBB");
	}

	/// <summary>
	/// Method cheks which levels are total complete and determines playable lvl
	/// </summary>
	public static void DeterminePlayableLevel(){

		int levelsCount = 0;
		
		// считаем кол-во пройденных уровней
		for(int i=1; i<=ProjectReferences.totalLevels; i++)
		{
			// levelTime is indexed from 1, and a nonzero entry counts as completed. Only the count
			// is used, not which levels make it up.
			if(ProjectReferences.levelTime[i]!=0)
			{
				Debug.Log(ProjectReferences.levelTime[i]);
				levelsCount++;
			}
		}

		// Example: 3 completed levels make level 4 playable. A count that matches none of the
		// branches leaves playableLevel as it was.
		if (levelsCount < 5) {
			ProjectReferences.playableLevel = levelsCount + 1;
		}

		// At a zone boundary the next zone opens only if the summed times are below the summed
		// maxima, so 250 against 300 unlocks level 6. Otherwise the player stays on 5 and
		// dontAllowNextZone is raised, which MakeDecision turns into the story screen.
		if (levelsCount == 5) {
			float currentZoneTime;
			float maxZoneTime;
			ProjectReferences.GameManagerRef.CalculateLevelTimes(ProjectReferences.currentLevel, out currentZoneTime, out maxZoneTime, false);
		
			if(currentZoneTime < maxZoneTime){
				Debug.Log ("ALOW NEXT ZONE");
				ProjectReferences.playableLevel = 6;
			} else{
				Debug.Log ("DON't ALOW NEXT ZONE");
				ProjectReferences.playableLevel = 5;
				ProjectReferences.dontAllowNextZone = true;
			}
			
		}

		if (levelsCount > 5 && levelsCount < 10) {
			ProjectReferences.playableLevel = levelsCount + 1;
		}
		if (levelsCount == 10) {
			float currentZoneTime;
			float maxZoneTime;
			ProjectReferences.GameManagerRef.CalculateLevelTimes(levelsCount, out currentZoneTime, out maxZoneTime, false);
		
			if(currentZoneTime < maxZoneTime){
				Debug.Log ("ALOW NEXT ZONE");
				ProjectReferences.playableLevel = 11;
			} else{
				Debug.Log ("DON't ALOW NEXT ZONE");
				ProjectReferences.playableLevel = 10;
				ProjectReferences.dontAllowNextZone = true;
			}
		}
		
		
		if (levelsCount > 10 && levelsCount < 15) {
			ProjectReferences.playableLevel =levelsCount +1; 
		}
		// Passing the last zone sets gameComplete instead of unlocking a level, and playableLevel
		// stays 15 either way.
		if (levelsCount == 15) {
			float currentZoneTime;
			float maxZoneTime;
			ProjectReferences.GameManagerRef.CalculateLevelTimes(levelsCount, out currentZoneTime, out maxZoneTime, false);
			
			if(currentZoneTime < maxZoneTime){
				Debug.Log ("GAME Coplete");
				ProjectReferences.gameComplete = true;
				ProjectReferences.playableLevel =15; 
			} else{
				Debug.Log ("DON't ALOW NEXT ZONE");
				ProjectReferences.playableLevel = 15;
				ProjectReferences.dontAllowNextZone = true;
			}
		}


	
		
			Debug.Log ("MAKE DECISIONS" + ProjectReferences.playableLevel);
			// currentLevel is overwritten here, so MakeDecision reads the newly decided level.
			ProjectReferences.currentLevel = ProjectReferences.playableLevel;

	}

	/// <summary>
	/// Method determines next level to load incl. cut scene 
	/// </summary>
	public static void MakeDecision() {
		
		DeterminePlayableLevel();
		Debug.Log ("Make decision" + ProjectReferences.currentLevel);
		// A blocked zone takes priority over game completion and over the story checks below.
		if (ProjectReferences.dontAllowNextZone) {
			ProjectReferences.showStoryScreen = true;
		} else if (ProjectReferences.gameComplete && ProjectReferences.currentLevel == ProjectReferences.totalLevels) {
			// Players who came from the title screen go to level select. Otherwise gameComplete is
			// cleared and the title screen is requested.
			if (!ProjectReferences.fromTitleScreen) {
				ProjectReferences.gameComplete = false;
				ProjectReferences.showTitleScreen = true;
				ProjectReferences.loadTitle = true;
			} else {
				ProjectReferences.showLevelSelect = true;
			}
		} else if (ProjectReferences.currentLevel == 1 || ProjectReferences.currentLevel == 2 || ProjectReferences.currentLevel == 6 || ProjectReferences.currentLevel == 11) {
			
			// storyShown is set before the screen is requested, so levels 1, 2, 6 and 11 show
			// their story once and later visits go to level select.
			if (!ProjectReferences.storyShown[ProjectReferences.currentLevel]) {
				ProjectReferences.storyShown[ProjectReferences.currentLevel] = true;
				ProjectReferences.showStoryScreen = true;
			} else {
				ProjectReferences.showLevelSelect = true;
			}
		} else {
			ProjectReferences.showLevelSelect = true;
		}
	}
	
	/// <summary>
	/// Method calculates the sum of levels' Time
	/// </summary>
	/// <param name="currentLevel">Level to determine the zone from</param>
	/// <param name="currentZoneTime">output current zone's time</param>
	/// <param name="maxZoneTime">output current zone's maximum time</param>
	public void CalculateLevelTimes ( int currentLevel, out float currentZoneTime, out float maxZoneTime, bool excludeCurrentLevel = true ) {
		
		// для удобства все чиселки начинаем считать с 0
		// определяем # зоны, к-рая нам необходима	
		int numberOfZone = (currentLevel-1)/5;
		
		Debug.Log("current level"+currentLevel);
		
		// Zones hold five levels: currentLevel 7 gives (7 - 1) / 5 = 1, so levels 6 to 10 are
		// summed.
		currentZoneTime = 0;
		maxZoneTime = 0;
		
		// берем все уровни, входящие в эту зону, начиная с того, что расположен в левом верхнем углу, заканчивая правым нижним углом,
		// перебором строк
		for(int i=1 + 5*numberOfZone; i<=5 + 5*numberOfZone; i++ )
		{     
			
			Debug.Log (i + " " + currentLevel);
			if(excludeCurrentLevel ) {
				// The exclusion compares against ProjectReferences.currentLevel, not the
				// currentLevel argument.
				if(i != ProjectReferences.currentLevel ) {
					currentZoneTime = currentZoneTime + ProjectReferences.levelTime[i];
				}
			} else {
				currentZoneTime = currentZoneTime +  ProjectReferences.levelTime[i];
			}
			
			// maxZoneTime sums all five levels, even when the current level's time is left out.
			maxZoneTime = maxZoneTime +  ProjectReferences.maxLevelTime[i];
		}	
		
		Debug.Log(currentZoneTime + " of " + maxZoneTime);
	}

	
	// Update is called once per frame
	void Update () {

		// One-shot signal: it is cleared here, and the showTitleScreen it raises is handled by the
		// next check in this same call.
		if(ProjectReferences.allReferencesDone){

			Debug.Log ("All references done");
			ProjectReferences.allReferencesDone = false;
			ProjectReferences.destroyCurrentLevel = true;
			ProjectReferences.showTitleScreen = true;
			ProjectReferences.loadTitle = true;
		}

		// Each request flag is cleared inside its own block so it loads once. Several flags raised
		// together are all handled in this order within one frame.
		if(ProjectReferences.showTitleScreen){
			
			Debug.Log ("Show title");
			ProjectReferences.showTitleScreen = false;
			ProjectReferences.AssetsLoaderRef.LoadNewInterface("TitleScreen");
		}
		if(ProjectReferences.showLevelSelect){
			
			Debug.Log ("Show Level Select");
			ProjectReferences.showLevelSelect = false;
			ProjectReferences.AssetsLoaderRef.LoadNewInterface("LevelSelect");
		}
		if(ProjectReferences.loadLevel){
			
			Debug.Log ("Load Level " +ProjectReferences.levelToLoad);
			ProjectReferences.loadLevel = false;
			ProjectReferences.AssetsLoaderRef.LoadNewLevel();
		}

		if(ProjectReferences.showLevelCompletePopup){
			
			Debug.Log ("Show level complete popup");
			ProjectReferences.AssetsLoaderRef.LoadPopup("PopupLevelComplete");
			ProjectReferences.showLevelCompletePopup = false;
		}

		if(ProjectReferences.showLevelCompletePopup_cazSpecial){
			
			Debug.Log ("Show level complete popup");
			ProjectReferences.AssetsLoaderRef.LoadPopup("PopupLevelFailed_CazSpecial");
			ProjectReferences.showLevelCompletePopup_cazSpecial = false;
		}

		if(ProjectReferences.showLevelFailedPopup){
			
			Debug.Log ("Show level failed popup");
			ProjectReferences.AssetsLoaderRef.LoadPopup("PopupLevelFailed");
			ProjectReferences.showLevelFailedPopup = false;
		}

		if(ProjectReferences.showGameCompletePopup){
			
			Debug.Log ("Show level failed popup");
			ProjectReferences.AssetsLoaderRef.LoadPopup("PopupCongratulations");
			ProjectReferences.showGameCompletePopup = false;
		}

		if(ProjectReferences.showStoryScreen){

			Debug.Log ("Show story screen");
			ProjectReferences.AssetsLoaderRef.LoadNewInterface("StoryScreen");
			ProjectReferences.showStoryScreen = false;
		}

		
		if(ProjectReferences.showUpgradesScreen){
			ProjectReferences.showUpgradesScreen = false;
			ProjectReferences.AssetsLoaderRef.LoadNewInterface("Upgrades");
		}


		if(ProjectReferences.showInGamePopup){
			
			Debug.Log ("Show in game popup");
			ProjectReferences.AssetsLoaderRef.LoadPopup("PopupInGame");
			ProjectReferences.showInGamePopup = false;
		}
		
		if(ProjectReferences.showSettingsPopup){
			
			Debug.Log ("Show settings popup");
			ProjectReferences.AssetsLoaderRef.LoadPopup("PopupSettings");
			ProjectReferences.showSettingsPopup = false;
		}
		
		if(ProjectReferences.showExitPopup){
			
			Debug.Log ("Show exit popup");
			ProjectReferences.AssetsLoaderRef.LoadPopup("PopupExit");
			ProjectReferences.showExitPopup = false;
		}
	}


	/// <summary>
	/// Raises the application pause event.
	/// but application does'n pause in iOS if autorotate is true
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
	void OnApplicationPause(bool pauseStatus) {
		
		// Pausing in a scene whose name contains "Level" requests the in-game popup, but only if
		// none of the listed popups already exists, so a second popup is not stacked on top.
		ProjectReferences.isPause = pauseStatus;
		if(pauseStatus && Application.loadedLevelName.Contains ("Level")){

			if(!GameObject.Find("PopupInGame") && !GameObject.Find("PopupCongratulations") && !GameObject.Find("PopupLevelComplete") && !GameObject.Find("PopupLevelFailed") && !GameObject.Find("PopupLevelFailed_CazSpecial")){
				ProjectReferences.showInGamePopup = true;
			}
		}
		
	}


}
