/*
 * Handlers called by the loading-screen animation that drive the load through flags in
 * ProjectReferences. BeginLoading starts the interface or level loading on AssetsLoaderRef.
 * LoopEnd replays the background loop until loadingCompleteEvent is set, then reports completion.
 * DoneLoading destroys the parent object and clears all three flags.
 */
using UnityEngine;

public class LoadingAnimationEvents:MonoBehaviour
{
	
	public static bool loadingCompleteEvent;
	private int loops;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Once time scale differs from 1, the animator speed is set to 10000, and nothing here
		// sets it back.
		if(Time.timeScale!=1)
		{
			GetComponent<Animator>().speed=10000;
		}
	}
	
	public void BeginLoading()
	{
		if(loops==0)
		{
			Debug.Log("beginloading");
			if(ProjectReferences.showInterfaceTransition)
			{
				ProjectReferences.AssetsLoaderRef.BeginLoadinInterfaceProcess();
			}
			
			if(ProjectReferences.showLevelTransition)
			{
				ProjectReferences.AssetsLoaderRef.BeginLoadingLevelProcess();
			}
		}
	}
	
	public void DoneLoading()
	{
		Debug.Log("EndLoading");
		Destroy(transform.parent.gameObject);
		ProjectReferences.loadingCompleteEvent=false;
		ProjectReferences.showInterfaceTransition=false;
		ProjectReferences.showLevelTransition=false;
	}
	
	public void LoopStart()
	{
		
	}
	
	public void LoopEnd()
	{
		if(!ProjectReferences.loadingCompleteEvent)
		{
			// Jumps back to 20% into the LoadingScreenBG clip, so the loop keeps playing while
			// loading continues.
			GetComponent<Animator>().Play("LoadingScreenBG",0,0.2f);
		}
		else
		{
			if(ProjectReferences.showInterfaceTransition)
			{
				InterfaceTransitionComplete();
			}
			if(ProjectReferences.showLevelTransition)
			{
				LevelTransitionComplete();
			}
		}
	}
	
	void InterfaceTransitionComplete()
	{
		Debug.Log("3. Interface Transition Complete(loading animation event)");
		ProjectReferences.AssetsLoaderRef.LoadingInterfaceComplete();
		ProjectReferences.LoadingScriptRef=null;
	}
	
	void LevelTransitionComplete()
	{
		Debug.Log("3. Level Transition Complete(loading animation event)");
		ProjectReferences.AssetsLoaderRef.LoadingLevelComplete();
		ProjectReferences.LoadingScriptRef=null;
	}
}
