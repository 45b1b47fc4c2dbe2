/*
 * Runs one level from scene setup to teardown. Start localizes the intro and finish texts,
 * attaches a CameraManager to the main camera and places the camera. Update then polls flags on
 * ProjectReferences that other components raise (loading done, level complete, level failed),
 * handles each one once and clears it. On completion it saves improved per-level records, shuts
 * down input, the timer and the HUD, and reports an FPS bucket; the animation-event handlers later
 * raise the popup flags. StartLevel, LevelComplete and RestartLevel are called from outside, and
 * the last two destroy this component.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	private CarController carControllerRef;
	private CameraManager cameraManagerRef;
	
	//time done
	public static bool timeExpired;
	/// <summary>
	/// Guards the final-level helicopter animation so that it starts only once when time runs out.
	/// </summary>
	private bool playFinishAnimation;

	/// <summary>
	/// Running average of HUDFPS.FPS, reported as an analytics bucket when the level completes.
	/// </summary>
	private float averageFPS;
	/// <summary>
	/// False until the first Update, so flag handling begins on the second frame.
	/// </summary>
	private bool gameActive;
	private void Start () {
		averageFPS = 0; 
		// The field is static, so it is cleared here; otherwise a previous level's expiry would
		// carry over.
		timeExpired = false;
		ProjectReferences.TimeManagerRef.ResetTimer();
		ProjectReferences.fromTitleScreen = false;
		TextManager.GetTextWithFormatedMesh("id_finish",GameObject.Find("StartAnim_FINISH").transform.GetChild(0).GetComponent<TextMesh>(),ProjectReferences.SuportedFontsRef.fontScena,-1 , 0,false);
		TextManager.GetTextWithFormatedMesh("id_getReady",GameObject.Find("StartAnim_START").transform.GetChild(0).GetComponent<TextMesh>(),ProjectReferences.SuportedFontsRef.fontScena,-1, 0,false);
		TextManager.GetTextWithFormatedMesh("id_go",GameObject.Find("GO1").GetComponent<TextMesh>(),ProjectReferences.SuportedFontsRef.fontScena,-1, 0,false);

		// For these four languages only GO1 shows the text and the GO2 and GO3 objects are
		// removed; every other language gets the text on all three.
		if(TextManager.currentLanguage == SuportedLanguages.AR ||
		   TextManager.currentLanguage == SuportedLanguages.RU ||
		   TextManager.currentLanguage == SuportedLanguages.ES ||
		   TextManager.currentLanguage == SuportedLanguages.FR){
			Destroy (GameObject.Find("GO2"));
			Destroy (GameObject.Find("GO3"));
		}else{
			TextManager.GetTextWithFormatedMesh("id_go",GameObject.Find("GO2").GetComponent<TextMesh>(),ProjectReferences.SuportedFontsRef.fontScena,-1, 0,false);
			TextManager.GetTextWithFormatedMesh("id_go",GameObject.Find("GO3").GetComponent<TextMesh>(),ProjectReferences.SuportedFontsRef.fontScena,-1, 0,false);
		}
		ProjectReferences.totalBulets =0;
		Destroy(GameObject.Find("Main Camera Test"));

		carControllerRef = GameObject.Find("MainCar").GetComponent<CarController>();
		
		// Every later camera call goes through this component, and LevelComplete and RestartLevel
		// destroy it again.
		cameraManagerRef = ProjectReferences.MainCameraRef.AddComponent<CameraManager>();
		cameraManagerRef.MakeReferences();
		cameraManagerRef.lookAtTarget = true;
		
		// x and y are fixed and z is kept; levels 3 and 14 raise the camera to 25 instead of 5.
		ProjectReferences.MainCameraRef.transform.position = new Vector3(10,5f,ProjectReferences.MainCameraRef.transform.position.z);

		if(ProjectReferences.currentLevel == 3 || ProjectReferences.currentLevel == 14)
			ProjectReferences.MainCameraRef.transform.position = new Vector3(10,25f,ProjectReferences.MainCameraRef.transform.position.z);
		if(ProjectReferences.qualitySettings == 0)
			RenderSettings.fog = false;

	}

	public void StartCar(){
		carControllerRef.AutoAceelerate();
	}
	
	
	private void Update () {
		if(gameActive){
			// Each frame halves the weight of older samples, e.g. an average of 30 followed by two
			// frames at 10 gives 20, then 15.
			averageFPS = (averageFPS + HUDFPS.FPS)/2;
			if(timeExpired && !playFinishAnimation){
				if( ProjectReferences.currentLevel == ProjectReferences.totalLevels){
					playFinishAnimation = true;
					GameObject.Find("Helicopter").GetComponent<Animator>().enabled = true;
					ProjectReferences.SoundManagerRef.AddFxSound("Helicopter",1f,false);
				}
			}

			// Cleared at the end of this block, so the start logic runs once per load.
			if(ProjectReferences.levelLoadingComplete){
				Debug.Log ("Start Level");

				// Levels 1 and 6 show the tutorial on the first visit instead of starting the car;
				// later visits start the car directly.
				if( ProjectReferences.currentLevel == 1){
					if(ProjectReferences.tutorial1Shown == false){
						Instantiate(Resources.Load("Interfaces/Tutorial"));	
						ProjectReferences.tutorial1Shown = true;
					}else{
						StartCar();
					}
						
					
				}else if( ProjectReferences.currentLevel == 6){
					if(ProjectReferences.tutorial2Shown == false){
						Instantiate(Resources.Load("Interfaces/Tutorial"));	
						ProjectReferences.tutorial2Shown = true;
					}else{
						StartCar();
					}
				}else{
					StartCar();
				}
				
				ProjectReferences.levelLoadingComplete = false;
			}
			
			if(ProjectReferences.levelComplete){
				
				ProjectReferences.SoundManagerRef.FadeOutEngine();

				if(ProjectReferences.SoundManagerRef.minigunAudioSource)
					ProjectReferences.SoundManagerRef.minigunAudioSource.Stop();

				//test if all records were beaten
				if(ProjectReferences.levelTime[ProjectReferences.currentLevel] > ProjectReferences.TimeManagerRef.GetFloatTime() 
				   || ProjectReferences.levelTime[ProjectReferences.currentLevel] == 0){
					// A stored 0 means no record yet, so the first finish always saves; after that
					// only a faster time replaces it, e.g. stored 52.3 and a finish at 49.8 saves
					// 49.8.
					ProjectReferences.levelTime[ProjectReferences.currentLevel] = ProjectReferences.TimeManagerRef.GetFloatTime();
					SaveManager.Save(SaveManager.SavedItems.LevelTime,ProjectReferences.levelTime);
				}
				
				// For bullets a higher count replaces the record, and 0 again means nothing saved.
				if(ProjectReferences.levelBullets[ProjectReferences.currentLevel] < ProjectReferences.totalBulets
				   || ProjectReferences.levelBullets[ProjectReferences.currentLevel] == 0){
					ProjectReferences.levelBullets[ProjectReferences.currentLevel] = ProjectReferences.totalBulets;	
					SaveManager.Save(SaveManager.SavedItems.LevelBullets,ProjectReferences.levelBullets);
				}
				
	
				// Keeps the highest remaining life, with 0 read as no record.
				if(ProjectReferences.levelDamage[ProjectReferences.currentLevel] < CarController.life
				   || ProjectReferences.levelDamage[ProjectReferences.currentLevel] == 0){
					ProjectReferences.levelDamage[ProjectReferences.currentLevel] = CarController.life;	
					SaveManager.Save(SaveManager.SavedItems.LevelDamage,ProjectReferences.levelDamage);
				}
							
				Debug.Log ("Life" + CarController.life);

				Debug.Log(ProjectReferences.currentLevel + " " + ProjectReferences.totalLevels);
				// On the final level, a finish within time plays the game-complete sequence; an
				// expired finish and all other levels use the normal end camera.
				if(ProjectReferences.currentLevel == ProjectReferences.totalLevels){
					
					if(!timeExpired)
						StartGameCompleteAnimation();
					else // time expired
						cameraManagerRef.OnLevelEnded();
					
					
				}else{
					cameraManagerRef.OnLevelEnded();
				}
				
				// Clearing levelComplete makes this block run once; the camera, input and HUD are
				// then frozen until the level is rebuilt.
				ProjectReferences.TimeManagerRef.StopTimer();
				ProjectReferences.levelComplete = false;
				cameraManagerRef.enabled = false;
				ProjectReferences.InputManagerRef.CancelInput();
				ProjectReferences.InGameInterfaceRef.DisableInGameInterface();			
				
				//FPS GA
				if(averageFPS < 10){
					Debug.Log("FPS:0-10");
					GA.API.Design.NewEvent("FPS:0-10");
				}else if(averageFPS < 20){
					Debug.Log("FPS:10-20");
					GA.API.Design.NewEvent("FPS:10-20");
				}else if(averageFPS < 30){
					Debug.Log("FPS:20-30");
					GA.API.Design.NewEvent("FPS:20-30");
				}else{
					Debug.Log("FPS:30+");
					GA.API.Design.NewEvent("FPS:30+");
				}
			}
			
			// Failure uses the same shutdown as completion, but it plays the fail camera and saves
			// no records.
			if(ProjectReferences.levelFailed){
				
				if(ProjectReferences.SoundManagerRef.minigunAudioSource)
					ProjectReferences.SoundManagerRef.minigunAudioSource.Stop();
				
				ProjectReferences.TimeManagerRef.StopTimer();
				ProjectReferences.levelFailed = false;
				cameraManagerRef.enabled = false;
				ProjectReferences.InputManagerRef.CancelInput();
				ProjectReferences.InGameInterfaceRef.DisableInGameInterface();
				cameraManagerRef.OnLevelFailed();
				
				// Single-digit levels are padded, e.g. level 7 reports Level_07 and level 12
				// reports Level_12.
				if(ProjectReferences.currentLevel >= 10)
					GA.API.Design.NewEvent("LevelFailed:Level_" + ProjectReferences.currentLevel);
				else
					GA.API.Design.NewEvent("LevelFailed:Level_0" + ProjectReferences.currentLevel);
			
			}
		}else{
			gameActive = true;
		}
	}
	
	//start game complete animation
	private void StartGameCompleteAnimation(){
		ProjectReferences.gameComplete = true;
		GameObject.Find("Helicopter").GetComponent<Animator>().enabled = true;
		ProjectReferences.SoundManagerRef.AddFxSound("Helicopter",1f,false);
		
		// Invoke counts scaled time, so the camera gets OnGameComplete after 19 seconds of game
		// time.
		Invoke ("AnimationComplete",19);
	}
	
	/***************************************************************** ANIMATION EVENTS ***********************************/
	//triggered when a level finish animation is complete
	private void OnLevelCompletAnimationEnded(){
		Debug.Log ("show end popup");
		
		// The final level raises a separate popup flag from every other level.
		if(ProjectReferences.currentLevel == ProjectReferences.totalLevels)
			ProjectReferences.showLevelCompletePopup_cazSpecial=true;
		else
			ProjectReferences.showLevelCompletePopup = true;
	}
	
	//invoked when level fail animation ended
	private void OnLevelFailedAnimationEnded(){
		Debug.Log ("show end popup");
		ProjectReferences.showLevelFailedPopup = true;
	}
	
	// same for game complete
	private void OnGameCompleteAnimationEnded(){
		Debug.Log ("show congratulations popup");
		
		ProjectReferences.showGameCompletePopup = true;
	}
	/*************************************************** END ANIMATION EVENTS *************************/
	
	
	//start level after start up animation completed
	public void StartLevel(){
		// Runs after the intro animation: the camera stops tracking, the car switches to manual
		// control, the timer starts, and input is re-enabled after any earlier CancelInput.
		cameraManagerRef.lookAtTarget = false;
		carControllerRef.ManualAccelerate();
		ProjectReferences.TimeManagerRef.StartTimer();
		carControllerRef.enabled = true;
		ProjectReferences.InputManagerRef.enabled = true;
	}
	
	public void LevelComplete(){
		if(ProjectReferences.currentLevel >= 10)
			GA.API.Design.NewEvent("LevelComplete:Level_" + ProjectReferences.currentLevel);
		else
			GA.API.Design.NewEvent("LevelComplete:Level_0" + ProjectReferences.currentLevel);

		//save level progress
		
		SaveManager.Save(SaveManager.SavedItems.CurrentLevel,ProjectReferences.currentLevel);
		
		// The camera manager added in Start is removed before the level is flagged for
		// destruction.
		ProjectReferences.TimeManagerRef.ResetTimer();
		
		Destroy(ProjectReferences.MainCameraRef.GetComponent<CameraManager>());
		
		ProjectReferences.destroyCurrentLevel = true;
		GameManager.MakeDecision();	
		
		Destroy(this);
		
	}
	
	public void RestartLevel(){
		ProjectReferences.TimeManagerRef.ResetTimer();
		
		Destroy(ProjectReferences.MainCameraRef.GetComponent<CameraManager>());
		
		// Destroy takes effect at the end of the frame, so the flag below is still set.
		Destroy(this);
		ProjectReferences.loadLevel = true;
	}
	
	// wait while cut scean plays
	void AnimationComplete(){
		cameraManagerRef.OnGameComplete();
	}
	
	public void OnGamePaused(){
		// Scaled time nearly stops, which also stalls Invoke timers such as the 19-second one
		// above.
		Time.timeScale = 0.0001f;
	}
	
	public void OnGameResumed(){
		Time.timeScale = 1f;
	}
}
