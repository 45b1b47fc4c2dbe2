/*
 * On start, pins this object to the GUI camera's top-right corner, 9.35 units deep; screen y grows
 * upward, so Screen.height is the top edge.
 */
using UnityEngine;

public class ArrangeRight : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

		Vector3 relativePoz = ProjectReferences.GuiCameraRef.camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 9.35f));
		gameObject.transform.position = relativePoz;
	}

}
