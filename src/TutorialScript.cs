/*
 * Shows the tutorial panel for level 1 or level 6 by destroying the other panel and filling only
 * that panel's labels, then keeps game time almost frozen until the player taps or presses Escape.
 * Closing the panel restores normal time, starts the car and removes the tutorial object.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {

	public TextMesh menu;
	public TextMesh leveltime;
	public TextMesh gunCooldown;
	public TextMesh totalTime;
	public TextMesh truckHealth;
	public TextMesh shoot;
	public TextMesh accelerate;
	public TextMesh brake;
	public TextMesh tapToContinue;
	
	void Start() {
		if (ProjectReferences.currentLevel == 1) {
			Destroy(GameObject.Find("Tutorial2"));
			TextManager.GetTextWithFormatedMesh("id_menu",menu,ProjectReferences.SuportedFontsRef.fontInterfete);
			TextManager.GetTextWithFormatedMesh("id_levelTime",leveltime,ProjectReferences.SuportedFontsRef.fontInterfete);
			TextManager.GetTextWithFormatedMesh("id_totalTime",totalTime,ProjectReferences.SuportedFontsRef.fontInterfete);
			TextManager.GetTextWithFormatedMesh("id_truckHealth",truckHealth,ProjectReferences.SuportedFontsRef.fontInterfete);
			TextManager.GetTextWithFormatedMesh("id_accelerate",accelerate,ProjectReferences.SuportedFontsRef.fontInterfete);
			TextManager.GetTextWithFormatedMesh("id_brake",brake,ProjectReferences.SuportedFontsRef.fontInterfete);
		}
		if (ProjectReferences.currentLevel == 6) {
			Destroy(GameObject.Find("Tutorial1"));
			TextManager.GetTextWithFormatedMesh("id_shoot",shoot,ProjectReferences.SuportedFontsRef.fontInterfete);
			TextManager.GetTextWithFormatedMesh("id_gunCooldown",gunCooldown,ProjectReferences.SuportedFontsRef.fontInterfete);
		}
		// This label is filled on every level, even when neither tutorial branch ran.
		TextManager.GetTextWithFormatedMesh("id_tapToContinue",tapToContinue,ProjectReferences.SuportedFontsRef.fontGui);
	}
	
	void Update () {

		// Time stays at normal speed while a loading screen clone exists; after that it is forced
		// nearly to zero on every frame.
		if (!GameObject.Find("LoadingScreen(Clone)")) 
			Time.timeScale=0.0001f;

		// Button and key checks still work while timeScale is near zero.
		if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Escape)) {
			CloseTutorial();
		}

	}

	void CloseTutorial() {
		// Time must be restored before the car starts.
		Time.timeScale=1;
		ProjectReferences.LevelManagerRef.StartCar();
		Destroy(this.gameObject);
	}
}
