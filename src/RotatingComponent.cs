/*
 * Finds a slot's child objects by name and caches them. The children are a background, four text
 * meshes (ammo, health, time, unlock) and an icon holder. Setter methods then write into those
 * cached text meshes.
 */
using System;
using UnityEngine;


public class RotatingComponent : MonoBehaviour {
	
	public GameObject bgRef;
	public TextMesh amoRef;
	public TextMesh healthRef;
	public TextMesh timeRef;
	public TextMesh levelNumberRef;
	public GameObject iconHolderRef;
	
	/// <summary>
	/// Guards MakeReferences so the child lookups and the capture of the original time color run
	/// only once.
	/// </summary>
	bool referenceDone=false;
	Color initialColor;
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	public void setBg(){
	}
	public void MakeReferences(){
		if(!referenceDone){
			bgRef=gameObject.transform.FindChild("Slot").gameObject;	
			amoRef = gameObject.transform.FindChild("Text_Level_Ammo").gameObject.GetComponent<TextMesh>();
			healthRef = gameObject.transform.FindChild("Text_Level_Health").gameObject.GetComponent<TextMesh>();
			timeRef = gameObject.transform.FindChild("Text_Level_Time").gameObject.GetComponent<TextMesh>();
			levelNumberRef=gameObject.transform.FindChild("Text_Level_Unlocked").gameObject.GetComponent<TextMesh>();
			iconHolderRef =gameObject.transform.FindChild("IconHolder").gameObject;
		
			// Remembers the time text's starting color so setTime can restore it later.
			initialColor=timeRef.color;
			referenceDone=true;
		}
	}
	public void setAmo(string text){
		amoRef.text = text;
	}
	public void setHealth(string text){
		healthRef.text = text;
	}
	public void setTime(string text,Color color){
		// Magenta is used as a marker meaning "restore the original color" rather than a color to
		// show.
		if(color==Color.magenta){
			timeRef.color=initialColor;
		}else{
			timeRef.color=color;
		}
		timeRef.text = text;
	}
	public void setUnlock(string text){
		levelNumberRef.text = text;
	}
	public int GetLevelName(){
		int number;
		// TryParse leaves number at 0 when the text is not an integer, so a label such as "LOCKED"
		// returns 0.
		Int32.TryParse(levelNumberRef.text,out number);
		return number;
	}
	
	public void DeactivateItems(bool status){
	Debug.Log(iconHolderRef.transform.parent.name +" "+status);
		iconHolderRef.SetActive(status);
	}
	
	public void SetActiveState(bool active){
		// Toggles only the direct children; this object itself stays active.
		for(int i=0;i<transform.childCount;i++){
			transform.GetChild(i).gameObject.SetActive(active);
		}
	}
}
