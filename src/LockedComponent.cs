/*
 * Display for a locked level slot: it caches the child TextMesh named Text_Level_Locked and sets
 * its number.
 */
using UnityEngine;

public class LockedComponent:MonoBehaviour
{
	private TextMesh levelNumberRef;
	private bool referencesDone;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void MakeReferences()
	{
		if(!referencesDone)
		{
			levelNumberRef=gameObject.transform.FindChild("Text_Level_Locked").gameObject.GetComponent<TextMesh>();
			referencesDone=true;
		}
	}
	
	/// <summary>
	/// MakeReferences must have run first, or levelNumberRef is still null.
	/// </summary>
	public void SetLevelNumber(string number)
	{
		levelNumberRef.text=number;
	}
	
	/// <summary>
	/// Toggles only the direct children, so this object and its script stay active.
	/// </summary>
	public void SetActiveState(bool active)
	{
		for(int i=0;i<transform.childCount;i++)
		{
			transform.GetChild(i).gameObject.SetActive(active);
		}
	}
}
