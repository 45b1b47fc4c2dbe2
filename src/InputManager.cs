/*
 * Samples player controls once per frame into static fields that any component reads through
 * GetInputValues or GetFireState. Keyboard keys drive desktop builds, GUI-layer touch buttons
 * drive mobile builds, and the editors run both paths. Tilt comes from the accelerometer unless an
 * arrow key overrides it. CancelInput zeroes every value and disables the component, so nothing is
 * sampled until it is enabled again.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	private static int accelerate = 0;
	private static int brake = 0;
	private static bool fire = false;
	
	private static float tiltAmount = 0.0f;
	
	void Start () 
	{
		
	}
	
	void Update () {
		// Reset every frame so a released key or lifted touch stops counting.
		accelerate = 0;
		brake = 0;
		fire = false;
		
		if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsPlayer){
			if(Input.GetKey(KeyCode.UpArrow))
				accelerate = 1;
			if (Input.GetKey(KeyCode.DownArrow))
				brake = 1;
		
			// Checked after the up arrow, so Left Alt wins and gives -1.
			if(Input.GetKey(KeyCode.LeftAlt))
				accelerate = -1;
		
			if( Input.GetKey(KeyCode.Space) ) 
				fire = true;
		}
		
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor){
			//Touch controls
			if( Input.touchCount > 0 )
			{					
				for(int count = 0; count < Input.touchCount; count++)
				{
					Touch touch = Input.GetTouch(count);
					
					RaycastHit hit;
					Ray rayGui = ProjectReferences.GuiCameraRef.camera.ScreenPointToRay(touch.position);
					// Only colliders on the GUI layer, hit by a ray from the GUI camera, count as
					// buttons.
					if (Physics.Raycast(rayGui, out hit,Mathf.Infinity, 1 << LayerMask.NameToLayer("GUI")))
						{
							if(hit.collider.name == "Button_Break")
							   brake = 1;
							if(hit.collider.name == "Button_Acceleration")
							   accelerate = 1;
						}
					// Any touch on the left half of the screen sets fire, even one that also hit a
					// button there.
					if(touch.position.x < Screen.width/2){
						Debug.Log("shoot");
						fire = true;
					}
						
				}
			}
		}
		
		
		tiltAmount = Input.acceleration.x;
		// Arrow keys replace the accelerometer reading with a fixed -0.7 or 0.7, and the right
		// arrow wins when both are held.
		if(Input.GetKey(KeyCode.LeftArrow))
			tiltAmount = -0.7f;
		if(Input.GetKey(KeyCode.RightArrow))
			tiltAmount = 0.7f;
	}
	
	public void CancelInput(){
		accelerate = 0;
		brake = 0;
		fire = false;
		
		tiltAmount = 0.0f;
		
		enabled = false;
	}
	
	public static void GetInputValues(out int _acc,out int _brake,out bool _fire, out float _tiltAmount){
		_acc = accelerate;
		_brake = brake;
		_fire = fire;
		
		_tiltAmount = tiltAmount;
	}

	public static void GetFireState(out bool _fire){
		_fire = fire;
	}
}
