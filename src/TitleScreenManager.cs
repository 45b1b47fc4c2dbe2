/*
 * Runs the title screen: on its first frame it starts the title music and opens button input half
 * a second later, then sends released clicks and Escape to play, sound-settings and exit actions.
 * DisableTitle and EnableTitle slide the two top corner objects off screen and back with tweens,
 * and they share the positions that DisableTitle records.
 */
using UnityEngine;

public class TitleScreenManager : MonoBehaviour {
	
	GameObject topRightRef;
	GameObject topLeftRef;
	Vector3 initialRightPoz;
	Vector3 initialLeftPoz;

	/// <summary>
	/// Stays false until the first Update, which runs the one-time setup branch; EnableTitle never
	/// clears it, so the music and click delay are not restarted later.
	/// </summary>
	bool titleEnabled;
	/// <summary>
	/// Set by PermitClick 0.5 s after the first frame, so input already held while the screen
	/// appears is ignored.
	/// </summary>
	bool permitClick;

	void Start(){

		topRightRef = GameObject.Find("TopRight");
		topLeftRef  = GameObject.Find("TopLeft");
		UpdateFont();

		// Fog is turned off only at quality setting 0.
		if(ProjectReferences.qualitySettings == 0)
			RenderSettings.fog = false;

	} 

	void Update(){
	
		if(titleEnabled){			

			if(permitClick){

				//EXIT KEY
				if(Input.GetKeyDown(KeyCode.Escape)){

					DisableTitle();
					ProjectReferences.showExitPopup = true;

				}

				//BUTTONS
				if(ProjectReferences.ClickManagerRef.ButtonReleased()){
				
					//PLAY BUTTON
					if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_Play"){

						Debug.Log("play");
						ProjectReferences.fromTitleScreen = true;

						//settings
						ProjectReferences.SoundManagerRef.AddFxSound("Button_Arrows", 1.0f, false);
						ProjectReferences.SoundManagerRef.FadeOutLoop();

						//new game
						ProjectReferences.destroyCurrentLevel = true;
						// The sound fades out and destroyCurrentLevel is set before MakeDecision
						// is called.
						GameManager.MakeDecision();

					}

					//FACEBOOK BUTTON
					if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_Facebook"){

						Debug.Log("facebook");
						ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1.0f, false);

					}

					//TWITTER BUTTON
					if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_Twitter"){

						Debug.Log("Twitter");
						ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1.0f, false);
						
					}

					//SETTINGS BUTTON
					if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_Sound"){

						Debug.Log("Button_Sound");
						DisableTitle();

						ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1.0f, false);
						ProjectReferences.showSettingsPopup = true;
						// DisableTitle has already cleared enabled, so this assignment repeats it.
						enabled = false;
						
					}

				}
			}

		}else{

			titleEnabled = true;
			Invoke("PermitClick", 0.5f);
			ProjectReferences.SoundManagerRef.AddLoopSound("Music_TitleScreen", true, 1.0f, true);

		}
	}

	void PermitClick(){
		permitClick = true;
	}

	public void DisableTitle(){

		// Disabling the component stops Update, which blocks any further clicks until EnableTitle
		// runs.
		enabled = false;

		// These positions are what EnableTitle tweens back to, so EnableTitle must come after a
		// DisableTitle; otherwise both objects move to the origin.
		initialLeftPoz = topLeftRef.transform.position;
		initialRightPoz = topRightRef.transform.position;

		// Only x changes, to -30 on the left and 30 on the right, over 0.3 s.
		ProjectReferences.CustomTweenRef.CustomTweenType("MoveTo", topLeftRef, -30.0f, initialLeftPoz.y, initialLeftPoz.z, 0.3f, iTween.EaseType.easeInOutExpo, false, "OnCompleteTween", null);
		ProjectReferences.CustomTweenRef.CustomTweenType("MoveTo", topRightRef, 30.0f, initialRightPoz.y, initialRightPoz.z, 0.3f, iTween.EaseType.easeInOutExpo, false, "OnCompleteTween", null);

	}

	public void EnableTitle(){

		ProjectReferences.CustomTweenRef.CustomTweenType("MoveTo", topLeftRef, initialLeftPoz.x, initialLeftPoz.y, initialLeftPoz.z, 0.3f, iTween.EaseType.easeInOutExpo, false, "OnCompleteTween", null);
		ProjectReferences.CustomTweenRef.CustomTweenType("MoveTo", topRightRef, initialRightPoz.x, initialRightPoz.y, initialRightPoz.z, 0.3f, iTween.EaseType.easeInOutExpo, false, "OnCompleteTween", null);

		enabled = true;
		UpdateFont();
	}

	void UpdateFont(){
		// Reapplied on every EnableTitle call, so the play label is refreshed with the current
		// text and font.
		TextManager.GetTextWithFormatedMesh("id_play", GameObject.Find("Button_PlayText").GetComponent<TextMesh>(), ProjectReferences.SuportedFontsRef.fontGui, 0.19f, 0, true);
	}

}
