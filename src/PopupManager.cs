/*
 * Drives the game's popup panels. The same component sits on each popup object, and Start picks
 * the setup by the object's name: it fills the localized labels and, for the settings and in-game
 * menus, the volume bars, language and quality widgets. Update polls the shared ClickManager and
 * the Escape key, and reacts by button name. Closing buttons disable the component and start
 * MakeTween. When that tween ends it calls ClosePopup, which carries out the chosen action and
 * destroys the popup. The public static popupIsActive is raised in Start and cleared in
 * ClosePopup.
 */
using UnityEngine;
using System;
/// <summary>
/// Popup manager.
/// </summary>
public class PopupManager : MonoBehaviour
{

    /// <summary>
    /// Static, so one flag is shared by all popup instances: whichever popup starts sets it, and
    /// whichever closes through ClosePopup clears it.
    /// </summary>
    public static bool popupIsActive;
    /// <summary>
    /// Containers of the music and effects bar segments, looked up by scene name in SettingsActive
    /// or InGameMenuActive; ChangeMusicBar and ChangeFXBar need them set first.
    /// </summary>
    GameObject volumeMusicHolder;
    GameObject volumeFxHolder;
    /// <summary>
    /// Renderer that shows the current quality sprite; it is set only in SettingsActive, so
    /// ChangeQuality works only after the settings popup has started.
    /// </summary>
    SpriteRenderer qualituTextureRef;
    /// <summary>
    /// The current clicked button.
    /// </summary>
    string currentCLickedButton;



    /// <summary>
    /// Position of TextManager.currentLanguage inside values. SettingsActive finds it and leaves it
    /// at 0 when no enum name matches. The language buttons step it with wraparound.
    /// </summary>
    int currentLanguageIndex;
    /// <summary>
    /// The SuportedLanguages enum values in declaration order, filled only by SettingsActive, so
    /// the language buttons need the settings popup.
    /// </summary>
    System.Array values;

    /// <summary>
    /// Runs once when the popup is created: it places the popup at y 110, tweens it down to y 100
    /// over 0.3 seconds, then sets it up by its object name. The result popups and the in-game menu
    /// also hide the in-game interface; settings, exit and the special failed popup leave it as it
    /// is.
    /// </summary>
    void Start()
    {
        popupIsActive = true;
        transform.position = new Vector3(0, 110, 0);
        // tween in
        ProjectReferences.CustomTweenRef.CustomTweenType("MoveTo", gameObject, 0, 100, 0, 0.3f, iTween.EaseType.easeOutExpo, false, "OnCompleteTween", null, 0, 0f, string.Empty);

        // The object name selects the popup kind, so a popup under any other name falls to the
        // default case and gets no labels or flags.
        switch (gameObject.name)
        {
            case "PopupLevelComplete":
                Debug.Log("Level Complete");
                LevelComplete();
                ProjectReferences.InGameInterfaceRef.DisableInGameInterface();
                break;
            case "PopupLevelFailed":
                Debug.Log("Level Failed");
                LevelFailed();
                ProjectReferences.InGameInterfaceRef.DisableInGameInterface();
                break;
            case "PopupCongratulations":
                Debug.Log("Congratulations");
                Congratulations();
                ProjectReferences.InGameInterfaceRef.DisableInGameInterface();
                break;
            case "PopupInGame":
                Debug.Log("In Game Menu");
                // Lets Escape act as Resume on this popup.
                inGameMenuActive = true;
                InGameMenuActive();
                ProjectReferences.InGameInterfaceRef.DisableInGameInterface();
                break;
            case "PopupSettings":
                Debug.Log("In Game Menu");
                // Lets the ClosePopup button and Escape close this popup; the exit popup sets
                // popuExitActive below for the same purpose.
                popupSettingsActive = true;
                SettingsActive();
                break;
            case "PopupExit":
                Debug.Log("EXIT");
                popuExitActive = true;
                ExitActive();
                break;
            case "PopupLevelFailed_CazSpecial":
                Debug.Log("CAZ Specia");
                CazSpecialActive();
                break;
            default:
                Debug.Log(gameObject.name + " doesn`t exist");
                break;
        }
    }

    /// <summary>
    /// Decide which popups react to Escape and the ClosePopup button; all start false and only
    /// Start sets them, one per popup kind.
    /// </summary>
    bool inGameMenuActive = false;
    bool popuExitActive = false;
    bool popupSettingsActive = false;

    /// <summary>
    /// Polled every frame while enabled, but reacts only on a frame where ClickManager reports a
    /// released button or Escape goes down. Each check reads the clicked name again. Disabling the
    /// component does not end the current call, so later checks in the same frame still run.
    /// </summary>
    void Update()
    {

        if (ProjectReferences.ClickManagerRef.ButtonReleased()
            || Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log(ProjectReferences.ClickManagerRef.GetClickedObjName());
            // Disabling the component stops further Update calls, so no second click is handled
            // while the closing tween plays; the button name is stored for ClosePopup.
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "Restart")
            {
                this.enabled = false;
                Debug.Log("RESTART");
                currentCLickedButton = ProjectReferences.ClickManagerRef.GetClickedObjName();
                ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1f, false);
                MakeTween();
            }
            // Escape counts as Resume, but only on the in-game menu; the name is stored as a
            // literal so the Escape path also resumes in ClosePopup.
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "Resume" || Input.GetKeyDown(KeyCode.Escape))
            {
                if (inGameMenuActive)
                {
                    Debug.Log("RESUME");
                    this.enabled = false;
                    currentCLickedButton = "Resume";
                    ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1f, false);
                    MakeTween();
                }
            }
            // Quits at once with no closing tween, after freezing time.
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "Exit")
            {
                this.enabled = false;
                Time.timeScale = 0;
                ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1f, false);
                Application.Quit();
            }
            // On the exit or settings popups this closes without storing a button name of its own,
            // so ClosePopup only restores the title and destroys the popup.
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "ClosePopup"
                || Input.GetKeyDown(KeyCode.Escape))
            {
                if (popuExitActive || popupSettingsActive)
                {
                    this.enabled = false;
                    ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1f, false);
                    MakeTween();
                }
            }
            // Remembered so ClosePopup fades out the sounds and calls LevelManager.LevelComplete.
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "Menu")
            {
                this.enabled = false;
                currentCLickedButton = ProjectReferences.ClickManagerRef.GetClickedObjName();
                ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1f, false);
                MakeTween();
            }
            // Each volume button shifts the volume by 0.2 through SoundManager, redraws the
            // matching bar from the new value and saves it.
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_MusicDown")
            {
                Debug.Log("volume down");
                ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1f, false);
                SoundManager.SetMusicVolume(-0.2f);
                ChangeMusicBar();
                SaveManager.Save(SaveManager.SavedItems.MusicVolume, SoundManager.musicVolume);
            }
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_MusicUp")
            {
                Debug.Log("volume up");
                ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1f, false);
                SoundManager.SetMusicVolume(0.2f);
                ChangeMusicBar();
                SaveManager.Save(SaveManager.SavedItems.MusicVolume, SoundManager.musicVolume);
            }
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_SfxDown")
            {
                Debug.Log("fx down");
                ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1f, false);
                SoundManager.SetFxVolume(-0.2f);
                ChangeFXBar();
                SaveManager.Save(SaveManager.SavedItems.FxVolume, SoundManager.fxVolume);
            }
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_SfxUp")
            {
                Debug.Log("fx up");
                ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1f, false);
                SoundManager.SetFxVolume(0.2f);
                ChangeFXBar();
                SaveManager.Save(SaveManager.SavedItems.FxVolume, SoundManager.fxVolume);
            }
            // Steps forward through values and wraps past the last to 0: with three languages,
            // index 2 becomes 3 and then 0. The new language is saved by its enum name and shown
            // at once.
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_LanguageUp")
            {
                ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1f, false);
                currentLanguageIndex++;
                if (currentLanguageIndex >= values.Length)
                {
                    currentLanguageIndex = 0;
                }
                Debug.Log(currentLanguageIndex);
                TextManager.currentLanguage = (SuportedLanguages)values.GetValue(currentLanguageIndex);
                SaveManager.Save(SaveManager.SavedItems.Lang, TextManager.currentLanguage.ToString());
                ChangeLanguage();
            }
            // Steps back and wraps below zero to the last index: 0 becomes -1 and then
            // values.Length - 1.
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_LanguageDown")
            {
                ProjectReferences.SoundManagerRef.AddFxSound("Button_HUD", 1f, false);
                currentLanguageIndex--;
                if (currentLanguageIndex < 0)
                {
                    currentLanguageIndex = values.Length - 1;
                }
                Debug.Log(currentLanguageIndex);
                TextManager.currentLanguage = (SuportedLanguages)values.GetValue(currentLanguageIndex);
                SaveManager.Save(SaveManager.SavedItems.Lang, TextManager.currentLanguage.ToString());

                ChangeLanguage();
            }

            // Up turns 0 into 1 and any value of 1 or more into 0, so with the levels 0 and 1 it
            // toggles between them.
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_SettingsUp")
            {
                if (ProjectReferences.qualitySettings < 1)
                {
                    ProjectReferences.qualitySettings++;
                }
                else
                {
                    ProjectReferences.qualitySettings = 0;
                }
                ChangeQuality();
            }
            // Down mirrors Up: values above 0 drop by one and 0 wraps to 1.
            if (ProjectReferences.ClickManagerRef.GetClickedObjName() == "Button_SettingsDown")
            {

                if (ProjectReferences.qualitySettings > 0)
                {
                    ProjectReferences.qualitySettings--;
                }
                else
                {
                    ProjectReferences.qualitySettings = 1;
                }
                ChangeQuality();
            }
        }
    }

    /// <summary>
    /// Makes the tween for close popup
    /// </summary>
    void MakeTween()
    {
        // Slides the popup back up to y 110 over 0.3 seconds and calls ClosePopup on this object
        // when the tween ends, so the actions and the destruction wait for the slide-out.
        ProjectReferences.CustomTweenRef.CustomTweenType("MoveTo", gameObject, 0, 110, 0, 0.3f, iTween.EaseType.easeInExpo, false, "ClosePopup", gameObject, 0, 0f, string.Empty);
    }
    /// <summary>
    /// Destroys the popup
    /// </summary>
    void ClosePopup()
    {
        // Acts on the stored button name; afterwards it clears popupIsActive and destroys the
        // popup in every case.
        if (currentCLickedButton == "Restart")
        {
            ProjectReferences.SoundManagerRef.FadeOutLoop();
            // Restart goes through the LevelManager on the main camera.
            ProjectReferences.MainCameraRef.GetComponent<LevelManager>().RestartLevel();
        }
        if (currentCLickedButton == "Menu")
        {
            ProjectReferences.SoundManagerRef.FadeOutLoop();
            ProjectReferences.SoundManagerRef.FadeOutEngine();
            // Menu also goes through the main camera's LevelManager, calling LevelComplete after
            // fading out the loop and engine sounds.
            ProjectReferences.MainCameraRef.GetComponent<LevelManager>().LevelComplete();
        }
        if (currentCLickedButton == "Resume")
        {
            ResumeGame();
        }
        // The title is re-enabled only when an active object named GUI exists in the scene.
        if (GameObject.Find("GUI")) {
            GameObject.Find("GUI").GetComponent<TitleScreenManager>().EnableTitle();
        }
            popupIsActive = false;
            Destroy(gameObject);


    }
    /// <summary>
    /// Shows the selected language.
    /// </summary>
    void ChangeLanguage()
    {
        // Shows the enum name of the current language, not a localized label.
        transform.FindChild("Text_SelectedLanguage").GetComponent<TextMesh>().text = TextManager.currentLanguage.ToString();
    }
    /// <summary>
    /// Settingses the active.
    /// </summary>
    void SettingsActive()
    {
        // Caches the language enum values and finds the current language by comparing names; if
        // none matches, the index keeps its earlier value, 0 on a new popup.
        values = Enum.GetValues(typeof(SuportedLanguages));

        for (int i = 0; i < values.Length; i++)
        {
            Debug.Log(values.GetValue(i) + " " + TextManager.currentLanguage);
            if (values.GetValue(i).ToString() == TextManager.currentLanguage.ToString())
            {
                currentLanguageIndex = i;
            }
        }

        // Localizes the title, then uppercases the result.
        TextMesh menu = transform.FindChild("Text_Menu").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_menu", menu, ProjectReferences.SuportedFontsRef.fontInterfete);
        menu.text = menu.text.ToUpper();

        // Looked up by name in the whole scene, not only under this popup; the bars and the
        // quality sprite must exist and be active when the settings popup starts.
        volumeMusicHolder = GameObject.Find("Volume_Music");
        volumeFxHolder = GameObject.Find("Volume_SFX");
        qualituTextureRef = GameObject.Find("QualityTexture").GetComponent<SpriteRenderer>();

        // Draws every widget from the current state; ChangeQuality also reapplies and saves the
        // quality level.
        ChangeFXBar();
        ChangeMusicBar();
        ChangeLanguage();
        ChangeQuality();
    }
    /// <summary>
    /// Changes the quality.
    /// </summary>
    void ChangeQuality()
    {
        Debug.Log(ProjectReferences.qualitySettings);
        // textures is indexed by the level, so the QualityTextures on that object needs an entry
        // for each level used, here 0 and 1.
        qualituTextureRef.sprite = qualituTextureRef.GetComponent<QualityTextures>().textures[ProjectReferences.qualitySettings];
        // The second argument asks Unity to apply expensive changes such as anti-aliasing at once.
        QualitySettings.SetQualityLevel(ProjectReferences.qualitySettings, true);
        SaveManager.Save(SaveManager.SavedItems.Quality, ProjectReferences.qualitySettings);

        // Fog is off only at level 0 and on for every other level.
        if (ProjectReferences.qualitySettings == 0)
        {
            RenderSettings.fog = false;
        }
        else
        {
            RenderSettings.fog = true;
        }
    }
    /// <summary>
    /// Changes the music volume.
    /// </summary>
    void ChangeMusicBar()
    {
        // Turns the volume into a count of lit segments out of five: with musicVolume 0.6 and
        // maxMusicVolume 1, 5 * 0.6 / 1 = 3, so music_1 to music_3 show and the rest hide. The
        // loop expects children named music_1 to music_N, N being the child count.
        int toActivate = Mathf.RoundToInt((5 * SoundManager.musicVolume) / SoundManager.maxMusicVolume);

        for (int i = 1; i <= volumeMusicHolder.transform.childCount; i++)
        {
            if (i <= toActivate)
            {
                volumeMusicHolder.transform.FindChild("music_" + i).renderer.enabled = true;
            }
            else
            {
                volumeMusicHolder.transform.FindChild("music_" + i).renderer.enabled = false;
            }
        }
    }
    /// <summary>
    /// Changes the FX bar.
    /// </summary>
    void ChangeFXBar()
    {
        // Same scale as the music bar, with sfx_ children: an fxVolume of 0.4 against a
        // maxFxVolume of 1 gives 2 lit segments.
        int toActivate = Mathf.RoundToInt((5 * SoundManager.fxVolume) / SoundManager.maxFxVolume);

        for (int i = 1; i <= volumeFxHolder.transform.childCount; i++)
        {
            if (i <= toActivate)
            {
                volumeFxHolder.transform.FindChild("sfx_" + i).renderer.enabled = true;
            }
            else
            {
                volumeFxHolder.transform.FindChild("sfx_" + i).renderer.enabled = false;
            }
        }
    }
    /// <summary>
    /// Resumes the game.
    /// </summary>
    void ResumeGame()
    {
        // Undoes InGameMenuActive: it tells the level manager the game resumed and shows the
        // in-game interface that Start hid.
        ProjectReferences.LevelManagerRef.OnGameResumed();
        ProjectReferences.InGameInterfaceRef.EnableInGameInterface();
    }
    /// <summary>
    /// Pauses the game
    /// </summary>
    void InGameMenuActive()
    {
        // Localizes the menu title and two button labels; only the button labels are also passed
        // to ResizeMesh after uppercasing.
        TextMesh menu = transform.FindChild("Text_Menu").GetComponent<TextMesh>();

        TextManager.GetTextWithFormatedMesh("id_menu", menu, ProjectReferences.SuportedFontsRef.fontInterfete);
        menu.text = menu.text.ToUpper();

        TextMesh mainMenu = transform.FindChild("Text_MainMenu").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_mainMenu", mainMenu, ProjectReferences.SuportedFontsRef.fontGui);
        mainMenu.text = mainMenu.text.ToUpper();
        TextManager.ResizeMesh(mainMenu);

        TextMesh restart = transform.FindChild("Text_Restart").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_restart", restart, ProjectReferences.SuportedFontsRef.fontGui);
        restart.text = restart.text.ToUpper();
        TextManager.ResizeMesh(restart);


        // Pauses the level, then finds and draws the volume bars; this popup sets up no language
        // or quality widgets.
        ProjectReferences.LevelManagerRef.OnGamePaused();
        volumeMusicHolder = GameObject.Find("Volume_Music");
        volumeFxHolder = GameObject.Find("Volume_SFX");
        ChangeFXBar();
        ChangeMusicBar();
    }
    /// <summary>
    /// Levels the failed.
    /// </summary>
    void LevelFailed()
    {
        // Same labeling pattern for the failed popup, with id_tryAgain on the restart button where
        // the other popups use id_restart.
        TextMesh levelFailedTitle = transform.FindChild("Text_LevelFailed").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_levelFailedTitle", levelFailedTitle, ProjectReferences.SuportedFontsRef.fontInterfete);
        levelFailedTitle.text = levelFailedTitle.text.ToUpper();

        TextMesh congrats = transform.FindChild("Text_Congrats").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_levelFailedText", congrats, ProjectReferences.SuportedFontsRef.fontGui);
        congrats.text = congrats.text.ToUpper();

        TextMesh mainMenu = transform.FindChild("Text_MainMenu").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_mainMenu", mainMenu, ProjectReferences.SuportedFontsRef.fontGui);
        mainMenu.text = mainMenu.text.ToUpper();
        TextManager.ResizeMesh(mainMenu);

        TextMesh restart = transform.FindChild("Text_Restart").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_tryAgain", restart, ProjectReferences.SuportedFontsRef.fontGui);
        restart.text = restart.text.ToUpper();
        TextManager.ResizeMesh(restart);
    }
    /// <summary>
    /// Levels the complete.
    /// </summary>
    void LevelComplete()
    {
        // Fills the result numbers first; these three text objects are found by name in the whole
        // scene. Damage shows CarController.life cast to int, which drops the fraction, so 73.9
        // shows as 73.
        GameObject.Find("TimeText").GetComponent<TextMesh>().text = "" +ProjectReferences.TimeManagerRef.GetFormatedTime(-1f);
        GameObject.Find("DamageText").GetComponent<TextMesh>().text = "" +(int)CarController.life;
        GameObject.Find("AmmoText").GetComponent<TextMesh>().text = "" + ProjectReferences.totalBulets;
        TextMesh levelCompleteTitle = transform.FindChild("Text_LevelComplete").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_levelCompleteTitle", levelCompleteTitle, ProjectReferences.SuportedFontsRef.fontInterfete);
        levelCompleteTitle.text = levelCompleteTitle.text.ToUpper();

        TextMesh congrats = transform.FindChild("Text_Congrats").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_levelCompleteText", congrats, ProjectReferences.SuportedFontsRef.fontGui);
        congrats.text = congrats.text.ToUpper();

        TextMesh continueText = transform.FindChild("Text_Continue").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_continue", continueText, ProjectReferences.SuportedFontsRef.fontGui);
        continueText.text = continueText.text.ToUpper();
        TextManager.ResizeMesh(continueText);

        TextMesh restart = transform.FindChild("Text_Restart").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_restart", restart, ProjectReferences.SuportedFontsRef.fontGui);
        restart.text = restart.text.ToUpper();
        TextManager.ResizeMesh(restart);
    }

    /// <summary>
    /// Congratulationses the complete.
    /// </summary>
    void Congratulations()
    {
        // Four labels: a title, two body lines and one button on Text_MainMenu with
        // id_congratsButton; only the button is resized.
        TextMesh title = transform.FindChild("Text_PopupName").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_congratsTitle", title, ProjectReferences.SuportedFontsRef.fontInterfete);
        title.text = title.text.ToUpper();

        TextMesh congrats = transform.FindChild("Text_Congrats").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_congratsText1", congrats, ProjectReferences.SuportedFontsRef.fontGui);
        congrats.text = congrats.text.ToUpper();

        TextMesh congrats2 = transform.FindChild("Text_Congrats2").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_congratsText2", congrats2, ProjectReferences.SuportedFontsRef.fontGui);
        congrats2.text = congrats2.text.ToUpper();

        TextMesh mainMenu = transform.FindChild("Text_MainMenu").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_congratsButton", mainMenu, ProjectReferences.SuportedFontsRef.fontGui);
        mainMenu.text = mainMenu.text.ToUpper();
        TextManager.ResizeMesh(mainMenu);
    }
    /// <summary>
    /// Exits the active.
    /// </summary>
    void ExitActive()
    {
        // Reuses the Text_Congrats2 and Text_MainMenu children for the exit text and the OK label.
        TextMesh exitText = transform.FindChild("Text_Congrats2").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_exit", exitText, ProjectReferences.SuportedFontsRef.fontGui);
        exitText.text = exitText.text.ToUpper();

        TextMesh btnOK = transform.FindChild("Text_MainMenu").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_ok", btnOK, ProjectReferences.SuportedFontsRef.fontGui);
        btnOK.text = btnOK.text.ToUpper();
        TextManager.ResizeMesh(btnOK);
    }
    /// <summary>
    /// Cazs the special active.
    /// </summary>
    void CazSpecialActive()
    {
        // Puts the level-complete title (id_levelCompleteTitle) on the Text_LevelFailed mesh,
        // together with the level-failed body text and a main menu button.
        TextMesh levelFailedTitle = transform.FindChild("Text_LevelFailed").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_levelCompleteTitle", levelFailedTitle, ProjectReferences.SuportedFontsRef.fontInterfete);
        levelFailedTitle.text = levelFailedTitle.text.ToUpper();

        TextMesh congrats = transform.FindChild("Text_Congrats").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_levelFailedText", congrats, ProjectReferences.SuportedFontsRef.fontGui);
        congrats.text = congrats.text.ToUpper();

        TextMesh mainMenu = transform.FindChild("Text_MainMenu").GetComponent<TextMesh>();
        TextManager.GetTextWithFormatedMesh("id_mainMenu", mainMenu, ProjectReferences.SuportedFontsRef.fontGui);
        mainMenu.text = mainMenu.text.ToUpper();
        TextManager.ResizeMesh(mainMenu);
    }
}
