/*
 * Walks the title, settings, exit, story, upgrade and level-select screens by clicks, touches and
 * Escape. It checks what each screen shows and, for settings, what survives an engine restart.
 */
using UnityEngine;
using Xunit;

public class MenuTests : RecordsTest
{
	static bool Shown(string path) { return GameObject.Find(path) != null; }
	/// <summary>
	/// Counts how many of the five bars prefix1 to prefix5 under holder have their renderer on.
	/// </summary>
	static int Bars(string holder, string prefix)
	{
		int on = 0;
		for (int i = 1; i <= 5; i++) if (GameObject.Find(holder).transform.FindChild(prefix + i).renderer.enabled) on++;
		return on;
	}

	/// <summary>
	/// The social buttons only play the HUD sound. From settings, two Escapes reach the exit popup
	/// and a third closes it. A fresh game shows only the first location unlocked.
	/// </summary>
	[Fact]
	public void TitleButtonsOpenTheirScreens()
	{
		StartToTitle();
		Engine.Click("Button_Facebook");
		Engine.Click("Button_Twitter");
		Assert.Equal(new[] { "Button_HUD", "Button_HUD" }, Engine.Sounds);
		ClickAndWait("Button_Sound", 1);
		Assert.True(Shown("PopupSettings"));
		EscapeAndWait();
		EscapeAndWait();
		Assert.True(Shown("PopupExit"));
		EscapeAndWait();
		ClickAndWait("Button_Play");
		Assert.True(Shown("StoryScreen/Loc0_Unlocked") && Shown("StoryScreen/Loc1") && Shown("StoryScreen/Loc2"));
		Assert.False(Shown("StoryScreen/Loc0") || Shown("StoryScreen/Loc1_Unlocked"));
		Assert.StartsWith("Drive the old station wagon", Text("Text_Story"));
		NoErrors();
	}

	/// <summary>
	/// On Android, a touch held on a title button swaps in its hover sprite and plays a single HUD
	/// sound.
	/// </summary>
	[Fact]
	public void AFingerOnATitleButtonHoversItAndClicksOnLift()
	{
		Engine.Start(Prefs, null, RuntimePlatform.Android);
		Engine.Wait(3);
		Engine.Touch("Button_Facebook", 0.5f);
		Assert.Equal(new[] { "Button_HUD" }, Engine.Sounds);
		Assert.Equal("Button_Facebook_Hover", GameObject.Find("Button_Facebook").GetComponent<SpriteRenderer>().sprite.name);
		NoErrors();
	}

	[Fact]
	public void SettingsChangeVolumesLanguageAndQuality()
	{
		StartToTitle();
		ClickAndWait("Button_Sound", 1);
		Assert.Equal(5, Bars("Volume_Music", "music_"));
		// Music starts at five bars, and one step down still shows five; seven steps in all reach
		// zero bars and volume 0.
		Engine.Click("Button_MusicDown");
		Assert.Equal(5, Bars("Volume_Music", "music_"));
		for (int i = 0; i < 6; i++) Engine.Click("Button_MusicDown");
		Assert.Equal(0, Bars("Volume_Music", "music_"));
		Assert.Equal(0f, SoundManager.musicVolume);
		Engine.Click("Button_MusicUp");
		Engine.Click("Button_SfxDown");
		Assert.Equal(new[] { 1, 4 }, new[] { Bars("Volume_Music", "music_"), Bars("Volume_SFX", "sfx_") });

		// Language Down from en_US shows AR, and two Ups from there show FR, which the Play button
		// text then follows.
		Engine.Click("Button_LanguageDown");
		Assert.Equal("AR", Text("Text_SelectedLanguage"));
		Engine.Click("Button_LanguageUp");
		Engine.Click("Button_LanguageUp");
		Assert.Equal("FR", Text("Text_SelectedLanguage"));

		Engine.Click("Button_SettingsUp");
		Assert.Equal("Quality_Low", GameObject.Find("QualityTexture").GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(RenderSettings.fog);
		ClickAndWait("ClosePopup", 1);
		Assert.False(Shown("PopupSettings"));
		Assert.Equal("Jouer", Text("Button_PlayText"));
		Engine.Stop();

		// After the restart the prefs keep music at 0.04 (one step up from 0), effects at 0.8 (one
		// step down), French, and quality 0.
		StartToTitle();
		Assert.Equal(0.04f, SoundManager.musicVolume, 4);
		Assert.Equal(new object[] { 0.8f, "FR", 0 }, new object[] { SoundManager.fxVolume, TextManager.currentLanguage.ToString(), ProjectReferences.qualitySettings });
		ClickAndWait("Button_Play");
		NoErrors();
	}

	/// <summary>
	/// Escape on the title opens the exit popup. From settings, two Escapes open it again, and its
	/// Exit button sets Engine.HasQuit.
	/// </summary>
	[Fact]
	public void ExitQuitsAndCloseBringsTheTitleBack()
	{
		StartToTitle();
		EscapeAndWait();
		ClickAndWait("ClosePopup", 1);
		Assert.False(Shown("PopupExit"));
		ClickAndWait("Button_Sound", 1);
		Assert.True(Shown("PopupSettings"));
		EscapeAndWait();
		EscapeAndWait();
		ClickAndWait("Exit", 1);
		Assert.True(Engine.HasQuit);
		NoErrors();
	}

	[Fact]
	public void StoryShowsBannerAndGoesBackToTheTitle()
	{
		StartToTitle();
		ClickAndWait("Button_Play");
		Assert.NotNull(AdmobAd.Banner);
		ClickAndWait("Button_Back");
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		Assert.Null(AdmobAd.Banner);
		NoErrors();
	}

	/// <summary>
	/// Records summing to 170 s show 02:50 against 03:25. The level 6 upgrade shows only once,
	/// since a later Play from the title goes straight to level select.
	/// </summary>
	[Fact]
	public void UpgradesComeOnceAtTheirLevels()
	{
		SaveTimes(30, 30, 30, 30, 50);
		StartToTitle();
		ClickAndWait("Button_Play");
		Assert.Equal("02:50/03:25", Text("Text_Loc0_Time2_Unlocked"));
		Assert.True(Shown("Loc1_Unlocked") && Shown("Loc2"));
		ClickAndWait("Button_StartGame");
		Assert.True(Shown("Upgrades/Upgrade2") && Shown("Upgrades/Upgrade1Old"));
		Assert.False(Shown("Upgrades/Upgrade1") || Shown("Upgrades/Upgrade3") || Shown("Upgrades/Upgrade2Old"));
		Assert.Equal("Twin guns on the roof", Text("Text_Upgrade"));
		ClickAndWait("Button_StartGame");
		Assert.True(Shown("LevelSelect"));

		EscapeAndWait(3);
		ClickAndWait("Button_Play");
		Assert.True(Shown("LevelSelect"));
		NoErrors();
	}

	/// <summary>
	/// Level 2's 50 s record shows in red and level 1's does not. Slots reach level 3, and the next
	/// zone's first locked slot reads 6.
	/// </summary>
	[Fact]
	public void LevelSelectShowsRecordsTurnsZonesAndStartsALevel()
	{
		SaveTimes(30, 50);
		StartToTitle();
		ClickAndWait("Button_Play");
		Assert.Equal("00:50", Text("LevelSelect/Level2/Text_Level_Time"));
		Assert.Equal(Color.red, GameObject.Find("LevelSelect/Level2/Text_Level_Time").GetComponent<TextMesh>().color);
		Assert.NotEqual(Color.red, GameObject.Find("LevelSelect/Level1/Text_Level_Time").GetComponent<TextMesh>().color);
		Assert.True(Shown("LevelSelect/Level3/Slot") && Shown("LevelSelect/Locked4/Text_Level_Locked"));
		Assert.False(Shown("LevelSelect/Level4/Slot") || Shown("LevelSelect/Locked3/Text_Level_Locked"));

		ClickAndWait("Button_NextLevel");
		Assert.Equal("CITY", Text("Text_Location"));
		Assert.Equal("Led_On", GameObject.Find("Led2").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("6", Text("LevelSelect/Locked1/Text_Level_Locked"));
		ClickAndWait("Button_PreviousLevel");
		Assert.Equal("DESERT", Text("Text_Location"));
		Assert.Equal(0f, GameObject.Find("LevelSelect/Level1").transform.eulerAngles.y, 1);

		// A slot click sets currentLevel, and StartGame turns it into levelToLoad.
		Engine.Click("LevelSelect/Level2/Slot");
		Assert.Equal(2, ProjectReferences.currentLevel);
		Engine.Click("Button_StartGame");
		Assert.Equal("Level_02", ProjectReferences.levelToLoad);
		NoErrors();
	}
}
