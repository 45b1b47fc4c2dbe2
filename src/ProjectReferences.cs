/*
 * Holds the game's shared state in public static fields: manager and camera references, per-level
 * progress arrays, screen and popup request flags, camera limits and settings. MakeReferences
 * fills it once. It finds the ScriptsHolder object and reads its components, records the main
 * camera's starting pose and picks a default quality from the GPU check. It then loads saved
 * progress and settings over those defaults and loads the text data. Last, it enables ClickManager
 * and sets allReferencesDone. It uses its GameObject.Find results straight away, so ScriptsHolder
 * and Main Camera must exist when it runs.
 */
using UnityEngine;
using System;

public class ProjectReferences : MonoBehaviour
{
    #region script references
    public static GameManager GameManagerRef;
    public static BlockerManager BlockerManagerRef;
    public static AssetsLoader AssetsLoaderRef;
    public static CustomTween CustomTweenRef;
    public static LoadingScript LoadingScriptRef;
    public static ClickManager ClickManagerRef;
    public static InputManager InputManagerRef;
    public static TimeManager TimeManagerRef;
    public static LevelManager LevelManagerRef;
    public static InGameInterface InGameInterfaceRef;
    public static SoundManager SoundManagerRef;
    public static SuportedFonts SuportedFontsRef;
    public static AdvertisementManager AdvertisementManagerRef;
    #endregion
    public static int currentCarUpgrade = 0;

    #region Obiecton References
    public static GameObject MainCameraRef;
    public static GameObject GuiCameraRef;
    public static GameObject scriptsHolderRef;
    #endregion
    /// <summary>
    /// Set true only at the end of MakeReferences, after every lookup and load there has run.
    /// </summary>
    public static bool allReferencesDone;
    public static bool levelLoadingComplete;
    public static bool levelComplete;
    public static bool levelFailed;
    public static bool isPause;
    public static float musicVolume;
    public static GameObject currentInterface;
    public static bool fbIsInit;

    //Level Progres
    public static string currentLoadedLevel;

    /// <summary>
    /// Levels count from 1. The per-level arrays are sized totalLevels + 1 = 16, so level n sits at
    /// index n.
    /// </summary>
    public static int currentLevel = 1;
    public static int playableLevel = 1;
    public static string currentLanguage;
    public static int totalLevels = 15;

    public static int totalBulets;
    /// <summary>
    /// Sixteen entries with a 0 placeholder at index 0, so the value for level n is at index n;
    /// maxLevelTime[13] is 55.
    /// </summary>
    public static float[] maxLevelTime = { 0, 40f, 40f, 40f, 45f, 40f, 41f, 41f, 41f, 51f, 46f, 40f, 40f, 55f, 40f, 45f };
    public static float[] levelTime;
    public static float[] levelDamage;
    public static float[] levelBullets;
    /// <summary>
    /// Sized 16 to match the level indexing above.
    /// </summary>
    public static bool[] storyShown = new bool[16];
    public static bool[] carUpgrade = new bool[16];


    public static Vector3 initialCameraPoz;
    public static Vector3 initialCameraRot;
    #region Level Control

    public static bool showTitleScreen = false;
    public static bool showLevelSelect = false;
    public static bool loadLevel = false;
    public static string levelToLoad;
    public static bool loadTitle = false;
    public static bool destroyCurrentLevel;
    public static bool showLevelCompletePopup = false;
    public static bool showLevelCompletePopup_cazSpecial = false;
    public static bool showGameCompletePopup = false;
    public static bool showLevelFailedPopup = false;
    public static bool showExitPopup = false;
    public static bool showUpgradesScreen = false;
    public static bool showStoryScreen = false;
    public static bool showInGamePopup = false;
    public static bool loadingCompleteEvent;
    public static bool showLevelTransition;
    public static bool showInterfaceTransition;
    public static bool showSettingsPopup = false;
    public static bool gameComplete = false;

    #endregion

    #region variabile camera

    #region things for the condition
    public static float maxDistance = 13f;
    public static float maxHeight = 6f;
    public static float maxXPoz = 6f;
    /// <summary>
    /// The "max" rotation has y 280 and the "min" rotation y 330, so these names do not follow
    /// numeric order.
    /// </summary>
    public static Vector3 maxRotation = new Vector3(14f, 280f, 0f);
    public static float minDistance = 6f;
    public static float minHeight = 4f;
    public static float minXPoz = -5f;
    public static Vector3 minRotation = new Vector3(14f, 330f, 0f);

    public static float maxSpeed = 20f;
    #endregion
    public static float cameraSpeed = 0.5f;
    #endregion

    public static bool fromTitleScreen;
    public static bool dontAllowNextZone;
    public static bool tutorial1Shown;
    public static bool tutorial2Shown;
    public static bool forwardDirection = false;
    public static bool showTitleAdd;
    public static bool showEndLevelAdd;
    public static int consecutivePlays;
    public static bool InterfaceMusicIsPlaying;
    /// <summary>
    /// 0 or 1 from the GPU check in MakeReferences, then replaced by any saved value; PopupManager
    /// steps and saves it, and uses it to index the quality sprites.
    /// </summary>
    public static int qualitySettings;

    public static void MakeReferences()
    {

        showTitleAdd = true;
        #region Object references
        scriptsHolderRef = GameObject.Find("ScriptsHolder");
        #endregion
        #region Script references
        // All these components are read from the one ScriptsHolder object; GetComponent returns
        // null for any that is not on it.
        GameManagerRef = scriptsHolderRef.GetComponent<GameManager>();
        BlockerManagerRef = scriptsHolderRef.GetComponent<BlockerManager>();
        AssetsLoaderRef = scriptsHolderRef.GetComponent<AssetsLoader>();
        CustomTweenRef = scriptsHolderRef.GetComponent<CustomTween>();
        ClickManagerRef = scriptsHolderRef.GetComponent<ClickManager>();
        InputManagerRef = scriptsHolderRef.GetComponent<InputManager>();
        TimeManagerRef = scriptsHolderRef.GetComponent<TimeManager>();
        SoundManagerRef = scriptsHolderRef.GetComponent<SoundManager>();
        SuportedFontsRef = scriptsHolderRef.GetComponent<SuportedFonts>();
        AdvertisementManagerRef = scriptsHolderRef.GetComponent<AdvertisementManager>();
        #endregion

        MainCameraRef = GameObject.Find("Main Camera");
        GuiCameraRef = GameObject.Find("GUI Camera");
        // Snapshots the main camera's position and Euler angles at this moment.
        initialCameraPoz = MainCameraRef.transform.position;
        initialCameraRot = MainCameraRef.transform.eulerAngles;

        // The detected device language is the default used when no language was saved.
        currentLanguage = LanguageDetection.GetDeviceLanguage().ToString();
        bool submited;
        // Submit marks that the device report below was already sent; it defaults to false when
        // nothing is saved.
        SaveManager.Load(SaveManager.SavedItems.Submit, out submited, false);
        // A capable GPU gives default quality 1, otherwise 0; the saved Quality value loaded later
        // takes precedence.
        if (DeviceChecking.GPUCapability())
        {
            qualitySettings = 1;
            if (!submited)
            {
                Debug.Log("submit high");
                // Sends the operating system and graphics device name and version, with an HQ_
                // prefix here and LQ_ below; saving Submit keeps the report from repeating on
                // later runs.
                GA.API.Design.NewEvent("HQ_OS:" + SystemInfo.operatingSystem);
                GA.API.Design.NewEvent("HQ_gfx_name:" + SystemInfo.graphicsDeviceName);
                GA.API.Design.NewEvent("HQ_gfx_version:" + SystemInfo.graphicsDeviceVersion);
                submited = true;
                SaveManager.Save(SaveManager.SavedItems.Submit, submited);
            }
        }
        else
        {
            qualitySettings = 0;
            if (!submited)
            {
                Debug.Log("submit low");
                GA.API.Design.NewEvent("LQ_OS:" + SystemInfo.operatingSystem);
                GA.API.Design.NewEvent("LQ_gfx_name:" + SystemInfo.graphicsDeviceName);
                GA.API.Design.NewEvent("LQ_gfx_version:" + SystemInfo.graphicsDeviceVersion);
                submited = true;
                SaveManager.Save(SaveManager.SavedItems.Submit, submited);
            }
        }

        // Each Load takes the saved value or the given default; the three array loads pass
        // totalLevels + 1, that is 16.
        SaveManager.Load(SaveManager.SavedItems.CurrentLevel, out currentLevel, 1);
        SaveManager.Load(SaveManager.SavedItems.LevelTime, out levelTime, totalLevels + 1);
        SaveManager.Load(SaveManager.SavedItems.MusicVolume, out SoundManager.musicVolume, 1f);
        SaveManager.Load(SaveManager.SavedItems.FxVolume, out SoundManager.fxVolume, 1f);
        SaveManager.Load(SaveManager.SavedItems.LevelDamage, out levelDamage, totalLevels + 1);
        SaveManager.Load(SaveManager.SavedItems.LevelBullets, out levelBullets, totalLevels + 1);
        // A saved language overrides the detected one.
        SaveManager.Load(SaveManager.SavedItems.Lang, out currentLanguage, currentLanguage);

        SaveManager.Load(SaveManager.SavedItems.Quality, out qualitySettings, qualitySettings);

        Debug.Log("QualitySettings result-> " + qualitySettings);
        Debug.Log("CurrentLanguage result->" + currentLanguage);
        Debug.Log("MusicVolume result->" + SoundManager.musicVolume);
        Debug.Log("FxVolume result->" + SoundManager.fxVolume);
        Debug.Log("CurrentLevel result->" + currentLevel);
        Debug.Log("PlayableLevel result->" + playableLevel);

        // All three loops run to levelTime.Length, so levelBullets and levelDamage must be at
        // least that long.
        for (int i = 0; i < levelTime.Length; i++)
        {
            Debug.Log("Level time [" + i + "]= " + levelTime[i]);
        }
        for (int i = 0; i < levelTime.Length; i++)
        {
            Debug.Log("Level bullets [" + i + "]= " + levelBullets[i]);
        }
        for (int i = 0; i < levelTime.Length; i++)
        {
            Debug.Log("Level damage [" + i + "]= " + levelDamage[i]);
        }
        // Language and text data come first, then the quality level is applied; input is enabled
        // and the ready flag raised only after everything above is set.
        TextManager.SetCurrentLanguage(currentLanguage);
        TextManager.ReadXML("GameTextXML");
        QualitySettings.SetQualityLevel(qualitySettings, true);
        ClickManagerRef.enabled = true;
        allReferencesDone = true;
    }
}
