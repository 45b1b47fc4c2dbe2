/*
 * Plays levels through Engine's simulated keys, clicks, taps, car moves and clock, and calls
 * GameManager.MakeDecision directly on hand-set level times. Records saved with SaveTimes choose
 * where EnterLevel lands: five records give Level_06 and ten give Level_11.
 */
using UnityEngine;
using Xunit;

public class LevelTests : RecordsTest
{
	static bool Shown(string path) { return GameObject.Find(path) != null; }

	/// <summary>
	/// Two StartGame clicks on fresh prefs reach Level_01. There the tutorial holds timeScale near
	/// 0 and hides the guns. After the tap, input stays off until the car is moved to the start
	/// line.
	/// </summary>
	[Fact]
	public void FirstLevelShowsTheTutorialThenHandsOverAtTheStartLine()
	{
		StartToTitle();
		ClickAndWait("Button_Play");
		ClickAndWait("Button_StartGame");
		ClickAndWait("Button_StartGame", 4);
		Assert.Equal("Level_01", Application.loadedLevelName);
		Assert.Equal("Tap to continue", Text("TapToContinue"));
		Assert.Equal("Get ready", Text("StartAnim_START/Text"));
		Assert.Equal("DESERT: 00:00", Text("InGameInterface(Clone)/LevelTime"));
		Assert.False(Shown("Button_Shoot") || Shown("InGameInterface(Clone)/CoolDown"));
		Assert.True(Time.timeScale < 0.01f);
		Engine.Tap();
		Engine.Wait(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ProjectReferences.InputManagerRef.enabled);
		Engine.Move("MainCar", 0, 0.6f, 10);
		Engine.Wait(1);
		Assert.True(ProjectReferences.InputManagerRef.enabled);
		Assert.True(ProjectReferences.TimeManagerRef.GetFloatTime() > 0.5f);
		NoErrors();
	}

	/// <summary>
	/// Up with Left should give the rear-left wheel 300 motor torque and a tilt of -0.7. Down then
	/// brakes with 200 at first, and by 4 s in it reverses with -150 motor torque and no brake.
	/// </summary>
	[Fact]
	public void KeysReachTheWheelsAndTheWallWearsTheCarDown()
	{
		EnterLevel();
		WheelCollider wheel = GameObject.Find("MainCar/WheelColliders/WheelRL").GetComponent<WheelCollider>();
		Engine.Hold(KeyCode.UpArrow);
		Engine.Hold(KeyCode.LeftArrow);
		Engine.Wait(0.2f);
		int accelerate, brake; bool fire; float tilt;
		InputManager.GetInputValues(out accelerate, out brake, out fire, out tilt);
		Assert.Equal(new object[] { 300f, -0.7f }, new object[] { wheel.motorTorque, tilt });
		Engine.Release(KeyCode.UpArrow);
		Engine.Release(KeyCode.LeftArrow);
		Engine.Hold(KeyCode.DownArrow);
		Engine.Wait(1);
		Assert.Equal(new[] { 0f, 200f }, new[] { wheel.motorTorque, wheel.brakeTorque });
		Engine.Wait(3);
		Assert.Equal(new[] { -150f, 0f }, new[] { wheel.motorTorque, wheel.brakeTorque });
		Engine.Release(KeyCode.DownArrow);

		// The move to 98 must leave life between 65 and 75, and the health bar's x scale must
		// equal life / 100 to 3 decimals.
		Engine.Move("MainCar", 0, 0.6f, 98);
		Engine.Wait(1);
		Assert.InRange(CarController.life, 65, 75);
		Assert.Equal(CarController.life / 100, GameObject.Find("HealthBar/Bar").transform.localScale.x, 3);
		NoErrors();
	}

	/// <summary>
	/// Five records give Level_06 in CITY. Two seconds of fire must drain the cooldown to between
	/// 20 and 40, with a fire explosion and no dirt one. After 1.5 s more it must be below 20; once
	/// fire is released, no bullet may be added while the cooldown climbs back above 40.
	/// </summary>
	[Fact]
	public void SmallGunsDrainTheCooldownAndBlowUpTargetsGroundDoesNotHide()
	{
		SaveTimes(30, 30, 30, 30, 30);
		EnterLevel();
		Assert.Equal("Level_06", Application.loadedLevelName);
		Assert.StartsWith("CITY: ", Text("InGameInterface(Clone)/LevelTime"));
		Engine.Hold(KeyCode.Space);
		Engine.Wait(2);
		Assert.InRange(GunManager.coolDown, 20, 40);
		Assert.True(Shown("Explosion_Fire(Clone)"));
		Assert.False(Shown("Explosion_Dirt(Clone)"));
		Assert.Contains("Wall", Engine.Log);
		Engine.Wait(1.5f);
		Assert.True(GunManager.coolDown < 20);
		Engine.Release(KeyCode.Space);
		int fired = ProjectReferences.totalBulets;
		Engine.Wait(2);
		Assert.Equal(fired, ProjectReferences.totalBulets);
		Assert.True(GunManager.coolDown > 40);
		NoErrors();
	}

	/// <summary>
	/// Ten records give Level_11. Holding fire must spawn bullets and play the Minigun's Shoot_Loop
	/// and its audio, and the audio stops within a second of release.
	/// </summary>
	[Fact]
	public void MinigunFiresFromLevelEleven()
	{
		SaveTimes(30, 30, 30, 30, 30, 30, 30, 30, 30, 30);
		EnterLevel();
		Assert.Equal("Level_11", Application.loadedLevelName);
		Engine.Wait(2);
		Assert.Equal("Music_Ingame02", ProjectReferences.SoundManagerRef.loopAudioSource.clip.name);
		Engine.Hold(KeyCode.Space);
		Engine.Wait(1);
		Assert.True(Shown("MainBullet(Clone)"));
		Assert.True(GameObject.Find("Minigun").animation["Shoot_Loop"] != null && GameObject.Find("Minigun").animation.isPlaying);
		Assert.True(ProjectReferences.SoundManagerRef.minigunAudioSource.isPlaying);
		Engine.Release(KeyCode.Space);
		Engine.Wait(1);
		Assert.False(ProjectReferences.SoundManagerRef.minigunAudioSource.isPlaying);
		NoErrors();
	}

	[Fact]
	public void CompleteKeepsTheBetterRecordAndMenuGoesOn()
	{
		EnterLevel();
		Finish();
		Assert.True(Shown("PopupLevelComplete"));
		Assert.Equal("100", Text("DamageText"));
		Assert.Equal("00:00", Text("TimeText"));
		Assert.Equal(0f, GameObject.Find("Main Camera").transform.eulerAngles.x, 1);
		Assert.Equal(270f, GameObject.Find("Main Camera").transform.eulerAngles.y, 1);
		// The restarted run waits 3 s before finishing, so levelTime[1] must keep the first,
		// faster record; Menu then goes to the story screen.
		float best = ProjectReferences.levelTime[1];
		ClickAndWait("Restart", 4);
		Assert.Equal("Level_01", Application.loadedLevelName);
		Engine.Move("MainCar", 0, 0.6f, 10);
		Engine.Wait(3);
		Finish();
		Assert.Equal(best, ProjectReferences.levelTime[1]);
		ClickAndWait("Menu", 4);
		Assert.True(Shown("StoryScreen"));
		NoErrors();
	}

	/// <summary>
	/// The move to 110 must break the car at once: one vibration, a car explosion, a loose Wheels
	/// object and no wheel colliders left under MainCar.
	/// </summary>
	[Fact]
	public void HealthGoneBreaksTheCarUp()
	{
		EnterLevel();
		Engine.Move("MainCar", 0, 0.6f, 110);
		Engine.Wait(1);
		Assert.Equal(1, Engine.Vibrations);
		Assert.True(Shown("Explosion_Car(Clone)") && Shown("Wheels") && !Shown("MainCar/WheelColliders"));
		Engine.Wait(3);
		Assert.Equal("LEVEL FAILED", Text("Text_LevelFailed"));
		ClickAndWait("Restart", 4);
		Assert.True(Shown("MainCar/WheelColliders"));
		Engine.Move("MainCar", 0, 0.6f, 10);
		Engine.Move("MainCar", 0, 0.6f, 98);
		Engine.Wait(6);
		ClickAndWait("Menu", 4);
		Assert.True(Shown("LevelSelect"));
		NoErrors();
	}

	/// <summary>
	/// The in-game menu must hold the level clock still over 2 s, to 2 decimals. After
	/// Engine.Pause(true), Restart must leave timeScale at 1 and Menu must reach LevelSelect.
	/// </summary>
	[Fact]
	public void PauseStandsTheGameStill()
	{
		EnterLevel();
		ClickAndWait("MenuButton", 1);
		Assert.True(Shown("PopupInGame/Volume_Music/music_5"));
		float time = ProjectReferences.TimeManagerRef.GetFloatTime();
		Engine.Wait(2);
		Assert.Equal(time, ProjectReferences.TimeManagerRef.GetFloatTime(), 2);
		ClickAndWait("Resume", 1);
		Assert.Equal(1f, Time.timeScale);
		EscapeAndWait();
		EscapeAndWait();
		Assert.False(Shown("PopupInGame"));
		Engine.Pause(true);
		Engine.Wait(1);
		ClickAndWait("Restart", 4);
		Assert.Equal(1f, Time.timeScale);
		Engine.Pause(true);
		Engine.Wait(1);
		ClickAndWait("Menu", 4);
		Assert.True(Shown("LevelSelect"));
		NoErrors();
	}

	/// <summary>
	/// Levels 1 to 4 at 52 s each already add up to 208 s. So after level 5 the story says the zone
	/// is not complete, and the next zone shows no slot.
	/// </summary>
	[Fact]
	public void ZoneOverItsTargetStaysClosed()
	{
		SaveTimes(52, 52, 52, 52);
		EnterLevel();
		Finish();
		ClickAndWait("Menu", 4);
		Assert.StartsWith("Zone not complete", Text("Text_Story"));
		ClickAndWait("Button_StartGame");
		Assert.True(Shown("LevelSelect/Level5/Slot"));
		ClickAndWait("Button_NextLevel");
		Assert.False(Shown("LevelSelect/Level1/Slot"));
		NoErrors();
	}

	/// <summary>
	/// Each row fills levels 1 to done with each seconds and runs MakeDecision as if done had just
	/// been finished. Five at 40 s (200 in all) open level 6, but five at 42 s (210) keep level 5
	/// behind a closed gate. Ten at 43 or 44 s, and fifteen at 43 or 45 s, split the same way. Only
	/// an open gate after 15 flags the title screen.
	/// </summary>
	[Theory]
	[InlineData(5, 40, 6, false)]
	[InlineData(5, 42, 5, true)]
	[InlineData(10, 43, 11, false)]
	[InlineData(10, 44, 10, true)]
	[InlineData(15, 43, 15, false)]
	[InlineData(15, 45, 15, true)]
	public void ZoneGateOpensOnlyUnderTheTarget(int done, float each, int playable, bool closed)
	{
		StartToTitle();
		for (int i = 1; i <= done; i++) ProjectReferences.levelTime[i] = each;
		ProjectReferences.currentLevel = done;
		GameManager.MakeDecision();
		Assert.Equal(new object[] { playable, closed, done == 15 && !closed }, new object[] { ProjectReferences.playableLevel, ProjectReferences.dontAllowNextZone, ProjectReferences.showTitleScreen });
	}

	/// <summary>
	/// With the last five levels at 60 s and currentLevel 3, the last zone done is still the one
	/// judged: playableLevel stays at done, the gate closes and the game is not complete.
	/// </summary>
	[Theory]
	[InlineData(10)]
	[InlineData(15)]
	public void ReplayingAnEarlierZoneJudgesTheLastZoneDone(int done)
	{
		StartToTitle();
		for (int i = 1; i <= done; i++) ProjectReferences.levelTime[i] = i > done - 5 ? 60 : 30;
		ProjectReferences.currentLevel = 3;
		GameManager.MakeDecision();
		Assert.Equal(new object[] { done, true, false }, new object[] { ProjectReferences.playableLevel, ProjectReferences.dontAllowNextZone, ProjectReferences.gameComplete });
	}

	/// <summary>
	/// A first record asks for the story screen; once that flag is cleared, the same records ask
	/// only for level select.
	/// </summary>
	[Fact]
	public void StoryIsShownOncePerChapter()
	{
		StartToTitle();
		ProjectReferences.levelTime[1] = 30;
		GameManager.MakeDecision();
		Assert.True(ProjectReferences.showStoryScreen);
		ProjectReferences.showStoryScreen = false;
		GameManager.MakeDecision();
		Assert.False(ProjectReferences.showStoryScreen);
		Assert.True(ProjectReferences.showLevelSelect);
	}

	/// <summary>
	/// Fourteen 30 s records reach the last level. Finishing starts the Helicopter animator, 22 s
	/// later the congratulations show, and Menu then returns to the title.
	/// </summary>
	[Fact]
	public void LastLevelInTimeEndsTheGame()
	{
		SaveTimes(30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30);
		EnterLevel();
		Finish(2);
		Assert.True(GameObject.Find("Helicopter").GetComponent<Animator>().enabled);
		Engine.Wait(22);
		Assert.Equal("YOU BEAT EVERY ZONE", Text("Text_Congrats"));
		ClickAndWait("Menu", 4);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		NoErrors();
	}

	/// <summary>
	/// Levels 11 to 14 at 60 s each leave timeExpired set on entry, and finishing then brings the
	/// special failed popup.
	/// </summary>
	[Fact]
	public void LastLevelOutOfTimeGetsTheSpecialPopup()
	{
		SaveTimes(30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 60, 60, 60, 60);
		EnterLevel();
		Assert.True(LevelManager.timeExpired);
		Finish();
		Assert.True(Shown("PopupLevelFailed_CazSpecial"));
		NoErrors();
	}
}
