/*
 * Polls GUI hits each frame by raycasting from the GUI camera onto the GUI layer, using the mouse
 * on desktop, web and editor platforms and the first touch on Android and iPhone. All state is
 * cleared at the start of Update, so the getters report only the latest frame and return null or
 * false when nothing is hit.
 */
using UnityEngine;

public class ClickManager : MonoBehaviour {
	string clickedObject;
	string hoverObject;
	bool touchClicked;
	bool touchPressed;
	bool touchStarted;
	
	GameObject clickedGameObject;
	
	void Start () {
		Debug.Log("de activat numai cand all reference done");

	}
	
	
	
	void Update () {
		clickedGameObject = null;
		clickedObject = null;
		hoverObject = null;
		touchStarted = false;
		touchPressed = false;
		touchClicked = false;
		
		if(		Application.platform == RuntimePlatform.OSXWebPlayer
			||  Application.platform == RuntimePlatform.WindowsWebPlayer
			||  Application.platform == RuntimePlatform.WindowsPlayer
			||  Application.platform == RuntimePlatform.WindowsEditor
			||  Application.platform == RuntimePlatform.OSXEditor
			||	Application.platform == RuntimePlatform.OSXPlayer){
			
			RaycastHit hit;

				// With the mouse, pressed stays true on every frame Fire1 is held over a button;
				// the touch branch below sets it only on the frame a touch begins.
				Ray ray = ProjectReferences.GuiCameraRef.camera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("GUI"))) {
					if(Input.GetButton("Fire1")){
						
						touchStarted = true;
					}
					
					if(Input.GetButtonUp("Fire1")){
						clickedGameObject = hit.collider.gameObject;
						clickedObject = hit.collider.name;
						touchClicked = true;
					}
					hoverObject = hit.collider.name;
					touchPressed = true;
					
					
				}
		} 
		
		// In the editor both branches run; this one overwrites the mouse results only when a touch
		// is present and hits the GUI.
		if(Application.platform == RuntimePlatform.Android 
			|| Application.platform == RuntimePlatform.IPhonePlayer
			|| Application.platform == RuntimePlatform.WindowsEditor
			|| Application.platform == RuntimePlatform.OSXEditor){
			
			if(Input.touchCount >0){
				
				Touch touch = Input.GetTouch(0);
				RaycastHit hit;
				
				Ray ray = ProjectReferences.GuiCameraRef.camera.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("GUI"))) {
					if(touch.phase == TouchPhase.Began){
						touchStarted = true;
					}
					
					if(touch.phase == TouchPhase.Ended){
						clickedGameObject = hit.collider.gameObject;
						clickedObject = hit.collider.name;
						touchClicked = true;
					}
					hoverObject = hit.collider.name;
					touchPressed = true;
				}
			}
			
		}

	}
	
	
	/// <summary>
	/// Results come from this component's most recent Update, so scripts reading them in the same
	/// frame see this frame's or the previous frame's values depending on update order.
	/// </summary>
	public GameObject GetClickedGameObject(){
		return clickedGameObject;
	}
	
	
	public string GetClickedObjName(){				// FOR BUTTONS
		return clickedObject;
	}
	
	public string GetHoverObjectName(){
		return hoverObject;
	}
	
	public bool ButtonReleased(){
		return touchClicked;
	}
	
	public bool ButtonHovered(){
		return touchPressed;
	}
	
	public bool ButtonPressed(){
		return touchStarted;
	}
	
	
}
