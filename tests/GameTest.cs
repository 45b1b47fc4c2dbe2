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

	protected static void EscapeAndWait(float seconds = 1)
	{
		Engine.Key(KeyCode.Escape);
		Engine.Wait(seconds);
	}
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

	/// <summary>From the title to the playable level (or the one picked in level select), through
	/// the screens on the way; the tutorial is closed and the car moved to the start line.</summary>
	protected void EnterLevel(int pick = 0)
	{
		StartToTitle();
		ClickAndWait("Button_Play");
		while (!GameObject.Find("LevelSelect")) ClickAndWait("Button_StartGame");
		if (pick > 0) Engine.Click("LevelSelect/Level" + ((pick - 1) % 5 + 1) + "/Slot");
		ClickAndWait("Button_StartGame", 4);
		Assert.StartsWith("Level_", Application.loadedLevelName);
		if (GameObject.Find("Tutorial(Clone)")) Engine.Tap();
		Engine.Move("MainCar", 0, 0.6f, 10);
		Engine.Wait(0.5f);
	}

	protected static void Finish(float seconds = 4)
	{
		Engine.Move("MainCar", 0, 0.6f, 150);
		Engine.Wait(seconds);
	}
}
