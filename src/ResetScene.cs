/*
 * Two IMGUI buttons that load the scenes at build index 0 and 1.
 */
using UnityEngine;

public class ResetScene : MonoBehaviour
{
    
    void Start()
    {
	
    }
    
    void Update()
    {
	
    }
    
    void OnGUI()
    {
	if(GUI.Button(new Rect(0,100,100,100),"Level1"))
	    {
	    Application.LoadLevel(0);
	    }
	if(GUI.Button(new Rect(0,200,100,100),"Level2"))
	    {
	    Application.LoadLevel(1);
	    }
    }
}
