// Stand-in for the PlayerPrefsX script: booleans and float arrays kept in PlayerPrefs.
using System;
using System.Globalization;
using UnityEngine;

public class PlayerPrefsX
{
	public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }
	public static bool GetBool(string name) { return PlayerPrefs.GetInt(name) == 1; }

	public static void SetFloatArray(string key, float[] floatArray)
	{
		// Stored as text joined by semicolons, unlike PlayerPrefsX, which stores Base64-encoded
		// bytes.
		PlayerPrefs.SetString(key, string.Join(";", Array.ConvertAll(floatArray, f => f.ToString("R", CultureInfo.InvariantCulture))));
	}

	public static float[] GetFloatArray(string key)
	{
		string text = PlayerPrefs.GetString(key);
		return text.Length == 0 ? new float[0] : Array.ConvertAll(text.Split(';'), s => float.Parse(s, CultureInfo.InvariantCulture));
	}
}
