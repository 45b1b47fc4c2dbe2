/*
 * Passes banner show and hide requests straight on to AdmobAd: hiding is static, while showing
 * needs an instance.
 */
using UnityEngine;

public class AdvertisementManager : MonoBehaviour {

	public static void CloseBannerAds(){
		AdmobAd.HideBanner();
	}

	public void ShowBannerAdd(string adId, AdmobAd.BannerAdType bannerType, AdmobAd.AdLayout layout, int offsetX, int offsetY){
		AdmobAd.ShowBanner(adId, bannerType, layout, offsetX, offsetY);
	}
}
