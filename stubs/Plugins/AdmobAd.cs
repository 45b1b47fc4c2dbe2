// Stand-in for the AdMob banner plugin: shows no ad; it keeps and logs the banner asked for until
// it is hidden.
using UnityEngine;

public class AdmobAd
{
	public enum BannerAdType { Universal_Banner_320x50 }
	public enum AdLayout { Bottom_Left }

	/// <summary>The banner shown, or null.</summary>
	public static string Banner;

	public static void ShowBanner(string adUnitId, BannerAdType type, AdLayout layout, int offsetX, int offsetY)
	{
		Banner = adUnitId + " " + type + " " + layout + " " + offsetX + "," + offsetY;
		Debug.Log("AdmobAd banner shown: " + Banner);
	}

	public static void HideBanner()
	{
		if (Banner != null) Debug.Log("AdmobAd banner hidden");
		Banner = null;
	}
}
