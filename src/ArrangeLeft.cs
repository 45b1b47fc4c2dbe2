/*
 * On start, pins this object to the GUI camera's top-left corner, 9.35 units in front of the
 * camera.
 */
using UnityEngine;

public class ArrangeLeft : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		Vector3 relativePoz = ProjectReferences.GuiCameraRef.camera.ScreenToWorldPoint(new Vector3(0,Screen.height, 9.35f));
		gameObject.transform.position = relativePoz;
		
	}
}
