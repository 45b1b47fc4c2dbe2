/*
 * Exercises the game's support code through the test engine: localized and formatted text meshes,
 * writing and reloading language XML, the language checker and demo scenes, GPU tier detection,
 * MD5 digests, analytics user events, the sound manager, the loading noise and frame-rate
 * reporting. Most tests start a scene and then step time with Engine.Wait or Engine.Frame before
 * asserting, so the order of waits and calls is part of each expectation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests : RecordsTest
{
	static TextMesh DemoText() { return GameObject.Find("3DText").GetComponent<TextMesh>(); }
	/// <summary>
	/// Two distinct fonts: the English case expects the first and the Japanese case the second,
	/// showing that the font is picked from this array by language.
	/// </summary>
	static readonly Font[] Fonts = { new Font { material = new Material() }, new Font { material = new Material() } };

	[Fact]
	public void TextsFollowTheLanguageOnTheTitleAndInAPopup()
	{
		StartToTitle("ja_JP.UTF-8");
		Assert.Equal("プレイ", Text("Button_PlayText"));
		ClickAndWait("Button_Sound", 1);
		Assert.Equal("メニュー", Text("Text_Menu"));
		NoErrors();
	}

	[Theory]
	[InlineData(SuportedLanguages.EN, true)]
	[InlineData(SuportedLanguages.JA, false)]
	public void LongTextsWrapByWordOrByCharacter(SuportedLanguages language, bool byWord)
	{
		Engine.Start(Prefs, "MultilanguageDemo");
		TextManager.ReadXML();
		TextManager.currentLanguage = language;
		TextMesh mesh = DemoText();
		TextManager.GetTextWithFormatedMesh("test_id3", mesh, Fonts, 1, 6);
		string[] lines = mesh.text.Split('\n');
		Assert.True(lines.Length > 1);
		string whole = TextManager.GetText("test_id3");
		// For word wrapping, every word on every line must be a word of the full text; for
		// character wrapping, the lines joined without breaks must rebuild the full text exactly.
		if (byWord) Assert.All(lines, line => Assert.All(line.Trim().Split(' '), word => Assert.Contains(word, whole.Split(' '))));
		else Assert.Equal(whole, string.Concat(lines));
		Assert.Same(Fonts[language == SuportedLanguages.EN ? 0 : 1], mesh.font);
	}

	[Fact]
	public void TextWiderThanItsColliderShrinks()
	{
		Engine.Start(Prefs, "MultilanguageDemo");
		TextManager.ReadXML();
		TextMesh mesh = DemoText();
		// A collider two units wide bounds the text; the rendered width must end between 1.9 and 2
		// while the text stays whole, so wider text is scaled down to fit.
		mesh.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
		TextManager.GetTextWithFormatedMesh("test_id2", mesh, Fonts, 1);
		Assert.InRange(mesh.renderer.bounds.size.x, 1.9f, 2f);
		Assert.Equal("Goodbye", mesh.text);
	}

	[Fact]
	public void WrittenTextsAreReadBack()
	{
		// A fresh temporary project folder and a unique resource name keep runs from sharing
		// files; the finally block restores the working directory and removes both copies.
		string project = Path.Combine(Path.GetTempPath(), "project-" + Guid.NewGuid());
		string name = "Written" + Guid.NewGuid().ToString("N");
		string resource = Path.Combine(AppContext.BaseDirectory, "Resources", "XML", name + ".xml");
		string before = Environment.CurrentDirectory;
		Directory.CreateDirectory(Path.Combine(project, "Assets", "DataBase"));
		try
		{
			// The writer puts its file under Assets/DataBase of the current directory, so the
			// directory is switched first; Load reads from Resources/XML beside the test binaries,
			// hence the copy.
			Environment.CurrentDirectory = project;
			LanguageXMLManager writer = (LanguageXMLManager)ScriptableObject.CreateInstance(typeof(LanguageXMLManager));
			writer.OnPrepareInfoToWrite(new List<LanguageXMLColumns> { new LanguageXMLColumns { StringID = "id_new", EN = "New", FR = "Nouveau", AR = "جديد" } });
			writer.OnWriteLocalXML(name);
			File.Copy(Path.Combine(project, "Assets", "DataBase", name + ".xml"), resource);
			LanguageXMLColumns read = LanguageXMLManager.Load(name).SavedItems.Single();
			// DE was never set and must come back null, not as an empty string.
			Assert.Equal(new[] { "id_new", "New", "Nouveau", "جديد", null }, new[] { read.StringID, read.EN, read.FR, read.AR, read.DE });
		}
		finally
		{
			Environment.CurrentDirectory = before;
			Directory.Delete(project, true);
			File.Delete(resource);
		}
	}

	[Fact]
	public void LanguageCheckerWalksEveryLanguageOrHoldsOne()
	{
		Engine.Start(Prefs, "LanguageChecker");
		Engine.Wait(0.5f);
		List<SuportedLanguages> seen = new List<SuportedLanguages>();
		// Fifteen one-second samples must visit every language once and then wrap back to EN; only
		// the first word is compared because the checked mesh may be split onto several lines.
		for (int i = 0; i < 15; i++)
		{
			seen.Add(TextManager.currentLanguage);
			Assert.Equal(TextManager.GetText("id_story0").Split(' ')[0], GameObject.Find("CheckedText").GetComponent<TextMesh>().text.Split(' ', '\n')[0]);
			Engine.Wait(1);
		}
		Assert.Equal(Enum.GetValues(typeof(SuportedLanguages)).Cast<SuportedLanguages>().Concat(new[] { SuportedLanguages.EN }), seen);

		LanguageChecker checker = GameObject.Find("CheckedText").GetComponent<LanguageChecker>();
		// With automatic changes off, a language set on the checker must stay in place, so the
		// text is still Polish three seconds later.
		checker.autoChangeLanguage = false;
		checker.currentLanguage = SuportedLanguages.PL;
		Engine.Wait(3);
		Assert.StartsWith("Przejedź", GameObject.Find("CheckedText").GetComponent<TextMesh>().text);
		NoErrors();
	}

	[Fact]
	public void DemoButtonsSetTheLanguageAndReadTexts()
	{
		Engine.Start(Prefs, "MultilanguageDemo");
		Assert.True(Engine.Gui("FR"));
		Assert.True(Engine.Gui("Read text 1"));
		Assert.Contains("Result-> Bonjour", Engine.Show());
		Assert.Contains("Language-> FR", Engine.Show());
		Engine.Gui("EN");
		Engine.Gui("Read text 2");
		Assert.Contains("Result-> Goodbye", Engine.Show());
		Engine.Gui("Read 3d text");
		// The expected wrap keeps a trailing space before the break and at the end.
		Assert.Equal("This text is long enough to \nbe cut into several lines ", DemoText().text);
		NoErrors();
	}

	[Fact]
	public void ResetSceneLoadsTheFirstTwoBuildScenes()
	{
		Engine.Start(Prefs, "MultilanguageDemo");
		Engine.Gui("Read 3d text");
		// Level2 reloads the demo scene, which leaves the mesh text null; Level1 loads Main, which
		// moves on to TitleScreen by itself within three seconds.
		Engine.Gui("Level2");
		Assert.Equal("MultilanguageDemo", Application.loadedLevelName);
		Assert.Null(DemoText().text);
		Engine.Gui("Level1");
		Assert.Equal("Main", Application.loadedLevelName);
		Engine.Wait(3);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		NoErrors();
	}

	[Theory]
	[InlineData(DeviceType.Desktop, "ATI", "Radeon 100", true)]
	[InlineData(DeviceType.Handheld, "NVIDIA", "Tegra 2", true)]
	[InlineData(DeviceType.Handheld, "Imagination Technologies", "PowerVR SGX 543", true)]
	[InlineData(DeviceType.Handheld, "Imagination Technologies", "PowerVR SGX 540", false)]
	[InlineData(DeviceType.Handheld, "Qualcomm", "Adreno (TM) 320", true)]
	[InlineData(DeviceType.Handheld, "Qualcomm", "Adreno (TM) 205", false)]
	[InlineData(DeviceType.Handheld, "ARM", "Mali-400 MP4 301", true)]
	[InlineData(DeviceType.Handheld, "ARM", "Mali-300", false)]
	[InlineData(DeviceType.Handheld, "Broadcom", "VideoCore IV HW 2764", true)]
	[InlineData(DeviceType.Handheld, "Broadcom", "VideoCore IV HW 2763", false)]
	[InlineData(DeviceType.Handheld, "Vivante", "GC 9000", false)]
	public void GpuCapabilityFollowsTheVendorThresholds(DeviceType type, string vendor, string gpu, bool high)
	{
		// After Reset, only the three values set here decide the result; desktops rate high, each
		// handheld vendor pairs a passing model with a failing one, and an unlisted vendor rates
		// low.
		Engine.Reset();
		SystemInfo.deviceType = type;
		SystemInfo.graphicsDeviceVendor = vendor;
		SystemInfo.graphicsDeviceName = gpu;
		Assert.Equal(high, DeviceChecking.GPUCapability());
	}

	[Fact]
	public void LowGpuStartsWithLowQualityAndItsEvents()
	{
		SystemInfo.deviceType = DeviceType.Handheld;
		SystemInfo.graphicsDeviceVendor = "ARM";
		SystemInfo.graphicsDeviceName = "Mali-200";
		Engine.Start(Prefs);
		Engine.Wait(3);
		Assert.Equal(0, ProjectReferences.qualitySettings);
		// Setting the device before Engine.Start makes startup choose quality 0, turn fog off and
		// queue three events carrying the OS, GPU name and GPU version, in that order.
		Assert.Equal(new[] { "LQ_OS:" + SystemInfo.operatingSystem, "LQ_gfx_name:Mali-200", "LQ_gfx_version:" + SystemInfo.graphicsDeviceVersion }, GA_Queue.Items.Select(i => (string)i.Fields["eventid"]));
		Assert.False(RenderSettings.fog);
	}

	[Fact]
	public void Md5IsTheLowerCaseHexDigest()
	{
		// Digests are 32 lowercase hex characters; the accented input checks that non-ASCII text
		// hashes from its encoded bytes.
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum(""));
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Wrapper.Md5Sum("abc"));
		Assert.Equal("66ddcd97cfdeabb2f6fb8a999b4bc76f", MD5Wrapper.Md5Sum("é"));
	}

	[Fact]
	public void NewUserQueuesTheGivenFieldsOrWarns()
	{
		Engine.Reset();
		GA_User user = new GA_User();
		// Only the fields actually given end up in each queued item, with gender stored as a char
		// and numbers as strings.
		user.NewUser(GA_User.Gender.Female, 1990, 0);
		user.NewUser(GA_User.Gender.Unknown, 0, null, "ios", null, "iPhone", null, null, null, null, "ad");
		user.NewUser(GA_User.Gender.Male, null, null, null, null, null, null, null, null, null, "pub", null, null, null, null, "kw", "fb", null);
		Assert.All(GA_Queue.Items, i => Assert.Equal(GA_Submit.CategoryType.GA_User, i.Category));
		Assert.Equal(new object[] { 'F', "1990", "0" }, new[] { "gender", "birth_year", "friend_count" }.Select(k => GA_Queue.Items[0].Fields[k]));
		Assert.Equal(new[] { "androidadid", "ios_id", "platform" }, GA_Queue.Items[1].Fields.Keys.Cast<string>().OrderBy(k => k));
		Assert.Equal(new[] { "facebookid", "gender", "installkeyword", "installpublisher" }, GA_Queue.Items[2].Fields.Keys.Cast<string>().OrderBy(k => k));

		// Unknown gender, a zero birth year and a null friend count give nothing to send, so no
		// item is queued and a warning is logged instead.
		user.NewUser(GA_User.Gender.Unknown, 0, null);
		Assert.Equal(3, GA_Queue.Items.Count);
		Assert.Contains(Engine.Log, l => l.StartsWith("Warning: GA: No data"));
	}

	[Fact]
	public void SoundCallsActOnTheGameSources()
	{
		StartToTitle();
		SoundManager sound = ProjectReferences.SoundManagerRef;
		// The default call fades: after 0.3 s the old clip still plays at a lowered volume, and by
		// 1.8 s the new clip plays at full volume.
		sound.AddLoopSound("Music_Ingame01");
		Engine.Wait(0.3f);
		Assert.Equal("Music_TitleScreen", sound.loopAudioSource.clip.name);
		Assert.InRange(sound.loopAudioSource.volume, 0.1f, 0.9f);
		Engine.Wait(1.5f);
		Assert.Equal("Music_Ingame01", sound.loopAudioSource.clip.name);
		Assert.Equal(1f, sound.loopAudioSource.volume);
		// Passing false switches at once; the four-argument call sets volume 0.5 and turns looping
		// off.
		sound.AddLoopSound("Music_Ingame02", false);
		Engine.Wait(0.3f);
		Assert.Equal(new object[] { "Music_Ingame02", 1f }, new object[] { sound.loopAudioSource.clip.name, sound.loopAudioSource.volume });
		sound.AddLoopSound("Music_Ingame01", true, 0.5f, false);
		Engine.Wait(2);
		Assert.Equal(new object[] { "Music_Ingame01", false, 0.5f }, new object[] { sound.loopAudioSource.clip.name, sound.loopAudioSource.loop, sound.loopAudioSource.volume });

		sound.AddEngineSound("EngineLoop");
		sound.StopSoundsWithFade();
		Engine.Wait(1);
		Assert.False(sound.loopAudioSource.isPlaying || sound.engineAudioSource.isPlaying);

		sound.AddLoopSound("Music_TitleScreen");
		sound.AddFxSound("Button_HUD", 1, true);
		// Muting stops both loop and fx sources and resuming restarts them; StopAllSounds clears
		// the loop clip, and DestroyAllSounds leaves no AudioSource playing.
		sound.MuteAllSounds();
		Assert.False(sound.loopAudioSource.isPlaying || sound.fxAudioSource.isPlaying);
		sound.ResumeAllSounds();
		Assert.True(sound.loopAudioSource.isPlaying && sound.fxAudioSource.isPlaying);
		sound.stopFxSounds();
		Assert.False(sound.fxAudioSource.isPlaying);
		sound.StopAllSounds();
		Assert.Null(sound.loopAudioSource.clip);
		sound.AddLoopSound("Music_TitleScreen");
		sound.DestroyAllSounds();
		Assert.Empty(GameObject.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.isPlaying));
		NoErrors();
	}

	[Fact]
	public void NoiseMovesWhileTheLoadingScreenShows()
	{
		Engine.Start(Prefs);
		Engine.Wait(0.2f);
		int changes = 0;
		string last = null;
		// Over 24 frames the Noise line must change 8 to 12 times, that is, about every second or
		// third frame.
		for (int i = 0; i < 24; i++)
		{
			Engine.Frame();
			string now = Engine.Show().Split('\n').First(l => l.Contains("/Noise "));
			if (last != null && now != last) changes++;
			last = now;
		}
		Assert.InRange(changes, 8, 12);
	}

	[Fact]
	public void FrameRateIsMeasuredAndItsBandSentAtTheLevelEnd()
	{
		EnterLevel();
		// Under the test engine's frames the meter reads 60 to two decimals and shows "60.00 FPS";
		// finishing the level queues the "FPS:30+" band.
		Assert.Equal(60f, HUDFPS.FPS, 2);
		Assert.Equal("60.00 FPS", HUDFPS.displayFPS);
		Finish();
		Assert.Contains(GA_Queue.Items, i => (string)i.Fields["eventid"] == "FPS:30+");
	}
}
