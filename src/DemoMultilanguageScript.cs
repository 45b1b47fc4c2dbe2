/*
 * Demo screen for the localisation helpers. Start loads the XML table once. IMGUI buttons switch
 * TextManager.currentLanguage between EN and FR, fetch two strings into a label, or wrap a third
 * string into the TextMesh on the object named 3DText.
 */
using UnityEngine;

public class DemoMultilanguageScript : MonoBehaviour
{
	
	/// <summary>
	/// Holds the last fetched string. It is not refreshed when the language changes, only when a
	/// read button is pressed again.
	/// </summary>
	private string textToShow;
	
	void Start ()
	{
		TextManager.ReadXML();
	}
	
	void Update ()
	{
		
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(10,0,100,100),"Result-> "+textToShow);
		GUI.Label(new Rect(10,50,100,100),"Language-> "+ TextManager.currentLanguage);
		
		if(GUI.Button(new Rect(Screen.width/2,10,100,100),"EN"))
			TextManager.currentLanguage=SuportedLanguages.EN;
		
		if(GUI.Button(new Rect(Screen.width/2+100,10,100,100),"FR"))
			TextManager.currentLanguage=SuportedLanguages.FR;
		
		if(GUI.Button(new Rect(Screen.width/2,110,100,100),"Read text 1"))
			textToShow=TextManager.GetText("test_id1");
		
		if(GUI.Button(new Rect(Screen.width/2+100,110,100,100),"Read text 2"))
			textToShow=TextManager.GetText("test_id2");
		
		if(GUI.Button(new Rect(Screen.width/2+200,110,100,100),"Read 3d text"))
			TextManager.GetTextToMatchWidth("test_id3",GameObject.Find("3DText").GetComponent<TextMesh>(),15);
	}
}
