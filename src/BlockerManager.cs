/*
 * Toggles the single scene object named AllAssetsBlocker; since GameObject.Find is called once in
 * Start and only finds active objects, the blocker must be active then.
 */
using UnityEngine;

public class BlockerManager : MonoBehaviour {
	
	private GameObject allAssetsBlockerRef;
	
	// Use this for initialization
	void Start () {
		allAssetsBlockerRef = GameObject.Find ("AllAssetsBlocker");
	}
	
	
	public void ActivateAllAssetsBlocker()
	{
		allAssetsBlockerRef.SetActive(true);
	}
	
	public void DeactivateAllAssetsBlocker()
	{
		allAssetsBlockerRef.SetActive(false);
	}
}
