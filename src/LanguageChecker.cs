/*
 * Preview component that renders one text ID on this object's TextMesh every frame. It either
 * cycles through the languages on a timer or holds the one chosen in the Inspector, and can wrap
 * the text at cutTextAt.
 */
using UnityEngine;

public class LanguageChecker : MonoBehaviour 
{
	
	public TextIds currentTextId;
	public Font font;
	public SuportedLanguages currentLanguage;
	public float cutTextAt = 8.5f;
	public bool cutText;
	public bool autoChangeLanguage = true;
	public int speed = 1;
	private float characterSize;
	private bool auto;
	private int nr;
	
	void Start ()
	{
		TextManager.ReadXML();
		// The starting size is kept and passed as sizeOfText each frame, so the per-language
		// factor is applied to it fresh instead of compounding frame after frame.
		characterSize = gameObject.GetComponent<TextMesh>().characterSize;
     }
	
	void Update () 
	{		
		if(autoChangeLanguage)
		{
			if(!auto)
			{
				auto = true;
				InvokeRepeating("ChangeLanguage",speed,speed);
			}
		}
		else
		{
			auto = false;
			CancelInvoke("ChangeLanguage");
			TextManager.currentLanguage = currentLanguage;
		}
		
		if(cutText)
			TextManager.GetTextWithFormatedMeshLanguageChecker(currentTextId.ToString(), gameObject.GetComponent<TextMesh>(), font, characterSize,cutTextAt);
		else
			TextManager.GetTextWithFormatedMeshLanguageChecker(currentTextId.ToString(), gameObject.GetComponent<TextMesh>(), font,characterSize);
	}
	/// <summary>
	/// Steps nr through 0..13 and casts it to SuportedLanguages, so the first call after start
	/// shows index 1. The public field mirrors the choice for the Inspector.
	/// </summary>
	void ChangeLanguage()
	{
		nr++;
		if(nr>13)
			nr=0;
		
		TextManager.currentLanguage = (SuportedLanguages)nr;
		currentLanguage = TextManager.currentLanguage;
	}
}
