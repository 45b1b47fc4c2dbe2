using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of the tests: each drives the game through Engine, as the Player does, on a prefs file of
// its own; Engine.Start resets the engine and the game's static state.
public abstract class GameTest : IDisposable
{
	protected readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected GameTest()
	{
		Engine.Echo = false;
		Engine.Reset();
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(Prefs);
	}

	/// <summary>Starts the game from its first scene and waits until the title is up.</summary>
	protected void StartToTitle(string lang = "en_US")
	{
		Engine.Start(Prefs, null, RuntimePlatform.WindowsEditor, lang);
		Engine.Wait(3);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
	}

	protected static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }

	protected static void NoErrors() { Assert.Empty(Engine.Errors); }
}

public abstract class RecordsTest : GameTest
{
	/// <summary>Writes level times (index 1..15) through SaveManager, as earlier runs would have.</summary>
	protected void SaveTimes(params float[] times)
	{
		Engine.Start(Prefs, "InterfacesScene");
		float[] all = new float[16];
		times.CopyTo(all, 1);
		SaveManager.Save(SaveManager.SavedItems.LevelTime, all);
		Engine.Stop();
	}

	protected static void ClickAndWait(string path, float seconds = 3)
	{
		Engine.Click(path);
		Engine.Wait(seconds);
	}
}
