/*
 * Drives the game from launch to the title screen and checks what a first run leaves behind: the
 * play label, the playing title music, the stored preference keys, and a device locale choosing
 * the text language until a saved language overrides it.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstRunStoresDefaultsAndReachesTheTitle()
	{
		StartToTitle();
		Assert.Equal("Play", Text("Button_PlayText"));
		AudioSource music = GameObject.Find("GUI Camera").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("Music_TitleScreen", music.clip.name);
		Assert.False(GameObject.Find("AllAssetsBlocker"));
		NoErrors();
		Engine.Stop();
		// The file is read after the engine stops, and each key must be followed by a tab, so the
		// key's name turning up inside another value does not count.
		string saved = File.ReadAllText(Prefs);
		foreach (string key in new[] { "Submit", "CurrentLevel", "LevelTime", "MusicVolume", "FxVolume", "LevelDamage", "LevelBullets", "Lang", "Quality" })
			Assert.Contains(key + "\t", saved);

		StartToTitle();
		Assert.DoesNotContain(Engine.Log, line => line.Contains("does not exist"));
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("submit"));
	}

	[Fact]
	public void DeviceLanguageIsUsedUntilALanguageIsSaved()
	{
		StartToTitle("zh_TW.UTF-8");
		Assert.Equal("开始", Text("Button_PlayText"));
		File.Delete(Prefs);

		StartToTitle("fr_FR.UTF-8");
		Assert.Equal("Jouer", Text("Button_PlayText"));
		SaveManager.Save(SaveManager.SavedItems.Lang, "DE");
		Engine.Stop();

		StartToTitle("fr_FR.UTF-8");
		Assert.Equal("Spielen", Text("Button_PlayText"));
	}
}
