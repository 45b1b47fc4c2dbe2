/*
 * Uses Unity's SystemInfo to judge whether the device can handle heavier graphics. GPUCapability,
 * the public entry point, treats desktops and consoles as capable. For other devices it compares
 * the last number in the GPU name against a threshold chosen by the GPU vendor. GetGrade builds a
 * separate score from memory, NPOT support, core count and the OS API level.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeviceChecking : MonoBehaviour
{

	void Awake()
	{
		
	}
	
	
	public static bool GPUCapability()
	{
		bool highLoad = false;

		int finalGrade = GetNumberFromString (SystemInfo.graphicsDeviceName);
		
		if (SystemInfo.deviceType == DeviceType.Console || SystemInfo.deviceType == DeviceType.Desktop) {
			return true;
		}
		
		// Vendors are matched by case-sensitive substring in this order, and a vendor that matches
		// none of them gets false.
		if (SystemInfo.graphicsDeviceVendor.IndexOf ("Imagination") >= 0) {
			//case PowerVR
			highLoad = finalGrade > 540;
		} else if (SystemInfo.graphicsDeviceVendor.IndexOf ("Qualcom") >= 0) {
			//{case  Adreno - Qualcomm
			highLoad = finalGrade > 205;
		} else if (SystemInfo.graphicsDeviceVendor.IndexOf ("ARM") >= 0) {
			//case  Mali - ARM
			highLoad = finalGrade > 300;
		} else if (SystemInfo.graphicsDeviceVendor.IndexOf ("Broadcom") >= 0) {
			//case VideoCore - Broadcom
			highLoad = finalGrade > 2763; //sample for Xperia Zl
		} else if (SystemInfo.graphicsDeviceVendor.IndexOf ("NVIDIA") >= 0) {
			//case nVidia Tegra
			return true;
		} else {
			//default
			highLoad = false;
		}
		return highLoad;
	}
	
	private int GetGrade ()
	{
		int grade = 0;
		if (SystemInfo.systemMemorySize > 1024) {
			grade = 10;
		}
		if (SystemInfo.systemMemorySize < 400) {
			grade = -10;
		}
		// Because the comparisons are strict, exactly 400, 550 and 1024 MB fall in no band and
		// keep the starting grade of 0.
		if (SystemInfo.systemMemorySize > 400 && SystemInfo.systemMemorySize < 550) {
			grade = 2;
		}
		if (SystemInfo.systemMemorySize > 550 && SystemInfo.systemMemorySize < 1024) {
			grade = 4;
		}
		if (SystemInfo.npotSupport != NPOTSupport.Full)
			grade++;

		grade += SystemInfo.processorCount - 2;
		int api = getAPIFromString (SystemInfo.operatingSystem);
		if (api < 10) {
			grade -= 2;
		}
		// Example: API-19 adds 19 - 14 = 5. Levels 10 to 15 leave the grade unchanged, and a
		// missing API (-1) subtracts 2.
		if (api > 15) {
			grade += api - 14;
		}
		return grade;
	}
	
	private int getAPIFromString (string operatingSystem)
	{
		int i = operatingSystem.IndexOf ("API-");
		if (i == -1) {
			return -1;
		}
		// Reads the two characters after "API-". If fewer than two remain, Substring throws.
		string num = operatingSystem.Substring (i + 4, 2);
		int apiNum = 0;
		if (int.TryParse (num, out apiNum)) {
			return apiNum;
		} else {
			return -1;
		}
	}
	
	static int GetNumberFromString (string stringToParse)
	{
		int num = 0;
		List<string> list = new List<string> ();
		int k = 0;
		bool isNumber = false;
		for (int i = 0; i < stringToParse.Length; i++) {
			if (char.IsDigit (stringToParse [i])) {
				if (isNumber) {
					list [k] += stringToParse [i];
				} else {
					list.Add (stringToParse [i] + "");
					isNumber = true;
				}
			} else if (isNumber) {
				k++;
				isNumber = false;
			}
		}
		
		// Each digit run overwrites num, so the result is the last run. "AB 12 CD 345" splits into
		// "12" and "345" and returns 345, and a name with no digits returns 0.
		for (int j = 0; j < list.Count; j++) {
			int.TryParse (list [j], out num);
			
		}
		return num;
		
	}

}
