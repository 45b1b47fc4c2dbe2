/*
 * Picks the car upgrade for the current level, stores it in currentCarUpgrade and shows its text,
 * then destroys the upgrade display objects that don't apply.
 */
using UnityEngine;

public class UpgradesManager : MonoBehaviour {

	public TextMesh textRef;

	void Start () {

		TextManager.GetTextWithFormatedMesh("id_upgradeTitle", transform.FindChild("Text_NewUpgrade").GetComponent<TextMesh>(), ProjectReferences.SuportedFontsRef.fontGui);

		// The checks run in ascending order, so the highest threshold passed wins: level 7 gives
		// upgrade 2 and the id_upgrade2 text. At level 1 currentCarUpgrade keeps whatever value it
		// had before.
		if(ProjectReferences.currentLevel > 1){
			ProjectReferences.currentCarUpgrade = 1;
			TextManager.GetTextWithFormatedMesh("id_upgrade1", textRef, ProjectReferences.SuportedFontsRef.fontGui);
		}

		if(ProjectReferences.currentLevel > 5){
			ProjectReferences.currentCarUpgrade = 2;
			TextManager.GetTextWithFormatedMesh("id_upgrade2", textRef, ProjectReferences.SuportedFontsRef.fontGui);
		}

		if(ProjectReferences.currentLevel > 10){
			ProjectReferences.currentCarUpgrade = 3;
			TextManager.GetTextWithFormatedMesh("id_upgrade3", textRef, ProjectReferences.SuportedFontsRef.fontGui);
		}

		// With upgrade 2, Upgrade2Old and Upgrade3Old are destroyed while Upgrade1Old stays, and
		// Upgrade1 and Upgrade3 are destroyed while Upgrade2 stays.
		for(int i = 1; i <= 3; i++){

			if(i >= ProjectReferences.currentCarUpgrade)
				Destroy(GameObject.Find("Upgrade" + i + "Old"));

			if(i != ProjectReferences.currentCarUpgrade)
				Destroy(GameObject.Find("Upgrade" + i));

		}
	
	}

	void Update () {

		// This check runs on every frame, not only on button release.
		if(ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_StartGame") {
			ProjectReferences.showLevelSelect = true;
			ProjectReferences.SoundManagerRef.AddFxSound("Button_Arrows", 1.0f, false);
		}

	}
}
