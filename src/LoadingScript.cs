/*
 * Loading overlay that survives scene loads and signals the loading animation through
 * ProjectReferences flags. The Start methods set showInterfaceTransition or showLevelTransition.
 * The Continue methods set loadingCompleteEvent, which LoadingAnimationEvents reads at the end of
 * its loop.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour 
{		
	void Start ()
	{
		DontDestroyOnLoad(gameObject);
		
		// Size -1 scales the existing character size by the language factor, and width 0 skips
		// wrapping.
		TextManager.GetTextWithFormatedMesh("id_loading", GameObject.Find("Text_Loading").GetComponent<TextMesh> (),ProjectReferences.SuportedFontsRef.fontGui,-1,0,true);
		TextManager.GetTextWithFormatedMesh("id_noSignal",GameObject.Find("Text_NoSignal").GetComponent<TextMesh> (),ProjectReferences.SuportedFontsRef.fontGui,-1,0,true);	
	}
	
	public void StartInterfaceTransition()//loading method numbering
	{
		Debug.Log("1. Show loading interface");
		ProjectReferences.showInterfaceTransition=true;
	}
	
	public void StartLevelTransition()
	{
		Debug.Log("1. Show loading interface");	
		DontDestroyOnLoad(gameObject);
		ProjectReferences.showLevelTransition=true;
	}
	
	
	public void ContinueInterfaceTransition()
	{
		Debug.Log("2. Continue Interface Transition");
		ProjectReferences.loadingCompleteEvent=true;
	}
	
	
	public void ContinueLevelTransition()
	{
		Debug.Log("2. Continue Level Transition");	
		ProjectReferences.loadingCompleteEvent=true;
	}
	
	/// <summary>
	/// Same completion report as in LoadingAnimationEvents, but it also destroys this object.
	/// </summary>
	void InterfaceTransitionComplete()
	{
		Debug.Log("3. Interface Transition Complete");
		ProjectReferences.AssetsLoaderRef.LoadingInterfaceComplete();
		ProjectReferences.LoadingScriptRef=null;
		Destroy(gameObject);
	}
	
	void LevelTransitionComplete()
	{
		Debug.Log("3. Level Transition Complete");
		ProjectReferences.AssetsLoaderRef.LoadingLevelComplete();
		ProjectReferences.LoadingScriptRef=null;
		Destroy(gameObject);
	}
}
