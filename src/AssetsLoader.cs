/*
 * Drives scene and prefab transitions in steps that hand off to the LoadingScript kept in
 * ProjectReferences. Each load starts by closing banner ads, showing the activity indicator,
 * enabling the full-screen blocker and spawning a loading screen. The Begin methods then swap
 * scenes or content, OnLevelWasLoaded sends each new scene to the matching Continue method, and
 * the Complete methods release the blocker and unused assets. State passes through static
 * ProjectReferences fields and interfaceToLoad, so a Load call must come before its Begin and
 * Continue steps.
 */
using UnityEngine;

public class AssetsLoader : MonoBehaviour {
	
	/// <summary>
	/// Resource name under Interfaces/ or scene name, set by LoadNewInterface and read by each
	/// later interface step.
	/// </summary>
	private string interfaceToLoad;
	/// <summary>
	/// Instance spawned by ContinueLoadingInterface; it becomes the current interface only when
	/// LoadingInterfaceComplete runs.
	/// </summary>
	private GameObject currentLoadingInterface;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void LoadNewInterface(string interfaceName)
	{
		AdvertisementManager.CloseBannerAds();
		
		Handheld.StartActivityIndicator();
		ProjectReferences.BlockerManagerRef.ActivateAllAssetsBlocker();
		
		ProjectReferences.LoadingScriptRef = ((GameObject)Instantiate(Resources.Load("Loading/LoadingScreen"))).GetComponent<LoadingScript>();
		ProjectReferences.LoadingScriptRef.StartInterfaceTransition();

		interfaceToLoad = interfaceName;
	}
	
	public void BeginLoadinInterfaceProcess()
	{
		Debug.Log("begin loading interfaces");
		
		// Both flags are cleared here, so a second call without new flags takes the in-place path.
		// With loadTitle the requested name is itself loaded as a scene; otherwise InterfacesScene
		// is reloaded and the prefab is spawned once OnLevelWasLoaded fires.
		if(ProjectReferences.destroyCurrentLevel == true)
		{
			ProjectReferences.destroyCurrentLevel = false;
			
			if(ProjectReferences.loadTitle)
			{
				ProjectReferences.loadTitle = false;
				Application.LoadLevel(interfaceToLoad);
			}
			else
				Application.LoadLevel("InterfacesScene");
		}
		else
			ContinueLoadingInterface();
	}
	
	
	public void ContinueLoadingInterface()
	{
		// Camera pose and time scale are reset so each interface starts from the stored initial
		// pose at normal speed, whatever the previous screen left behind.
		ProjectReferences.MainCameraRef.transform.position = ProjectReferences.initialCameraPoz;
		ProjectReferences.MainCameraRef.transform.eulerAngles = ProjectReferences.initialCameraRot;
		Time.timeScale = 1f;
		
		//if the title screen is being loaded, disable main camera
		if(interfaceToLoad == "TitleScreen")
			ProjectReferences.MainCameraRef.SetActive(false);
		else
		{
			ProjectReferences.MainCameraRef.SetActive(true);
			
			// The old interface is destroyed before its replacement is spawned; the TitleScreen
			// branch leaves it untouched.
			Destroy(ProjectReferences.currentInterface);
			
			currentLoadingInterface = Instantiate(Resources.Load("Interfaces/"+interfaceToLoad)) as GameObject;
			currentLoadingInterface.name = interfaceToLoad;
		}
		
		ProjectReferences.LoadingScriptRef.ContinueInterfaceTransition();
	}
	
	public void LoadingInterfaceComplete()
	{
		Handheld.StopActivityIndicator();
		
		ProjectReferences.currentInterface = currentLoadingInterface;
		// Runs after the swap, so the destroyed interface's assets are no longer referenced when
		// unused assets are released.
		Resources.UnloadUnusedAssets();
		
		ProjectReferences.BlockerManagerRef.DeactivateAllAssetsBlocker();
	}
	
	
	
	/************* LEVEL LOADING *************/
	
	
	public void LoadNewLevel()
	{
		AdvertisementManager.CloseBannerAds();
		
		Handheld.StartActivityIndicator();
		ProjectReferences.BlockerManagerRef.ActivateAllAssetsBlocker();
		
		ProjectReferences.LoadingScriptRef = ((GameObject)Instantiate(Resources.Load("Loading/LoadingScreen"))).GetComponent<LoadingScript>();
		ProjectReferences.LoadingScriptRef.StartLevelTransition();
	}
	
	
	public void BeginLoadingLevelProcess()
	{
		// levelToLoad must be set before this call; currentLoadedLevel is updated right after the
		// scene load is requested.
		Application.LoadLevel(ProjectReferences.levelToLoad);
		ProjectReferences.currentLoadedLevel = ProjectReferences.levelToLoad;
	}
	
	void OnLevelWasLoaded(int iLevel)
	{
		// The three checks are independent: any scene whose name contains Level, such as Level3,
		// gets the in-game interface, a LevelManager and the Music_Ingame02 loop.
		if(Application.loadedLevelName.Contains("Level"))
		{
			ContinueLevelLoading();
			ProjectReferences.SoundManagerRef.AddLoopSound("Music_Ingame02", true, 1, true);
		}

		if(Application.loadedLevelName == "InterfacesScene")
		{
			ContinueLoadingInterface();
			ProjectReferences.SoundManagerRef.AddLoopSound("Music_Ingame01", true, 1, true);
		}
		
		if(Application.loadedLevelName == "TitleScreen")
		{
			Debug.Log("TitleScreen was loaded");
			ContinueLoadingInterface();
		}
	}
	
	public void ContinueLevelLoading()
	{
		Time.timeScale = 1;
		
		ProjectReferences.MainCameraRef.transform.position = ProjectReferences.initialCameraPoz;
		ProjectReferences.MainCameraRef.transform.eulerAngles = ProjectReferences.initialCameraRot;
		
		ProjectReferences.InGameInterfaceRef = ((Instantiate(Resources.Load("Interfaces/InGameInterface")) as GameObject)).GetComponent<InGameInterface>();
		
		// A new LevelManager component is added to the main camera on every level load.
		ProjectReferences.LevelManagerRef = ProjectReferences.MainCameraRef.AddComponent<LevelManager>();
		
		ProjectReferences.LoadingScriptRef.ContinueLevelTransition();
	}
	
	public void LoadingLevelComplete()
	{
		Handheld.StopActivityIndicator();
		
		Debug.Log(ProjectReferences.currentLoadedLevel + " was loaded");
		
		ProjectReferences.currentInterface = null;
		Resources.UnloadUnusedAssets();
		
		// levelLoadingComplete is raised only here, after the in-game interface and LevelManager
		// exist.
		ProjectReferences.levelLoadingComplete = true;
		
		ProjectReferences.BlockerManagerRef.DeactivateAllAssetsBlocker();
	}
	
	public void LoadPopup(string type = "")
	{
		// type names a prefab under Resources/Interfaces and also becomes the popup object's name;
		// PopupManager is attached at runtime.
		GameObject popupInterface = Instantiate(Resources.Load("Interfaces/"+type)) as GameObject;
		popupInterface.AddComponent<PopupManager>();
		popupInterface.name = type;
	}

}
