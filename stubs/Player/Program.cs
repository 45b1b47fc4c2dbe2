// Stand-in for the Unity player: loads the first scene (or --scene NAME), runs frames, prints the
// game's log and reads one command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Parses --prefs, --scene and --platform pairs, starts Engine, then runs one command per
/// standard-input line (quotes let a word hold spaces; lines whose first word starts with # are
/// skipped) until quit, end of input or Engine.HasQuit, unlike the Unity player, which reads no
/// commands.
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		string prefs = null, scene = null;
		RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") prefs = args[i + 1];
			else if (args[i] == "--scene") scene = args[i + 1];
			else if (args[i] == "--platform") platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
			else { Console.Error.WriteLine("usage: Player [--prefs FILE] [--scene NAME] [--platform NAME]"); return 2; }
		}
		Engine.Start(prefs, scene, platform);
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			List<string> w = Words(line);
			if (w.Count == 0 || w[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				if (!Run(w)) break;
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		Engine.Stop();
		return 0;
	}

	static bool Run(List<string> w)
	{
		switch (w[0])
		{
			case "wait": Engine.Wait(Number(w[1])); break;
			case "click": Engine.Click(w[1]); break;
			case "tap": Engine.Tap(); break;
			case "touch": Engine.Touch(w[1], Number(w[2])); break;
			case "key": Engine.Key(Key(w[1])); break;
			case "hold": Engine.Hold(Key(w[1])); break;
			case "release": Engine.Release(Key(w[1])); break;
			case "move": Engine.Move(w[1], Number(w[2]), Number(w[3]), Number(w[4])); break;
			case "pause": Engine.Pause(true); break;
			case "resume": Engine.Pause(false); break;
			case "gui": if (!Engine.Gui(w[1])) Console.WriteLine("error: no button " + w[1]); break;
			case "show":
				Console.Write(Engine.Show());
				if (AdmobAd.Banner != null) Console.WriteLine("banner: " + AdmobAd.Banner);
				break;
			case "quit": return false;
			default: Console.WriteLine("error: unknown command " + w[0]); break;
		}
		return true;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s); }

	static List<string> Words(string line)
	{
		List<string> words = new List<string>();
		string current = null;
		bool quoted = false;
		foreach (char ch in line.Trim() + " ")
		{
			if (ch == '"') { quoted = !quoted; current = current ?? ""; }
			else if (ch == ' ' && !quoted) { if (current != null) words.Add(current); current = null; }
			else current += ch;
		}
		return words;
	}
}
