/*
 * Round-trips strings, flags, integers, floats and a float array through SaveManager and the prefs
 * file across an engine restart.
 */
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	[Fact]
	public void EveryKindKeepsItsValueAndDefaultsAreStored()
	{
		Engine.Start(Prefs, "InterfacesScene");
		string text; bool flag; int number; float volume; float[] times;
		// A missing key gives the default passed in and also stores it, as the HasKey checks show.
		SaveManager.Load(SaveManager.SavedItems.Lang, out text, "SV");
		SaveManager.Load(SaveManager.SavedItems.Submit, out flag, true);
		SaveManager.Load(SaveManager.SavedItems.CurrentLevel, out number, 4);
		SaveManager.Load(SaveManager.SavedItems.MusicVolume, out volume, 0.5f);
		SaveManager.Load(SaveManager.SavedItems.LevelTime, out times, 16);
		Assert.Equal(new object[] { "SV", true, 4, 0.5f, 16 }, new object[] { text, flag, number, volume, times.Length });
		Assert.True(PlayerPrefs.HasKey("Lang") && PlayerPrefs.HasKey("Submit") && PlayerPrefs.HasKey("CurrentLevel") && PlayerPrefs.HasKey("MusicVolume") && PlayerPrefs.HasKey("LevelTime"));

		// Only index 3 of the loaded array changes before it is saved back.
		times[3] = 41.5f;
		SaveManager.Save(SaveManager.SavedItems.Lang, "PL");
		SaveManager.Save(SaveManager.SavedItems.Submit, false);
		SaveManager.Save(SaveManager.SavedItems.CurrentLevel, 7);
		SaveManager.Save(SaveManager.SavedItems.FxVolume, 0.25f);
		SaveManager.Save(SaveManager.SavedItems.LevelTime, times);
		Engine.Stop();

		// After the restart the saved values win over the new defaults, and ClearSave then removes
		// the keys.
		Engine.Start(Prefs, "InterfacesScene");
		SaveManager.Load(SaveManager.SavedItems.Lang, out text, "EN");
		SaveManager.Load(SaveManager.SavedItems.Submit, out flag, true);
		SaveManager.Load(SaveManager.SavedItems.CurrentLevel, out number, 1);
		SaveManager.Load(SaveManager.SavedItems.FxVolume, out volume, 1f);
		SaveManager.Load(SaveManager.SavedItems.LevelTime, out times, 16);
		Assert.Equal(new object[] { "PL", false, 7, 0.25f, 41.5f }, new object[] { text, flag, number, volume, times[3] });

		SaveManager.ClearSave();
		Assert.False(PlayerPrefs.HasKey("Lang"));
	}
}
