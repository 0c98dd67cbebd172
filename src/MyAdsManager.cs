using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The game's bottom banner, made through the ads plug-in when LoadAdsApp wakes and kept for the
/// static ShowBanner and HideBanner calls.
/// </summary>
public class MyAdsManager : MonoBehaviour {

	public static MyAdsManager instance;
	public string bannerID;
	private BannerView bannerView;

	void Awake () {
		instance = this;
		bannerView = new BannerView(bannerID, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}

	public static void ShowBanner () {
		instance.bannerView.Show();
	}

	public static void HideBanner () {
		instance.bannerView.Hide();
	}
}
