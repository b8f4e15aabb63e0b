/*
 * Keeps one persistent object, reached through Instance, that serves ads, leaderboard calls and
 * share links across scene loads. The first Awake keeps itself and, unless the remove-ads flag is
 * 1, starts the AppLovin SDK and loads an AdMob interstitial and banner. Later copies destroy
 * themselves. Each interstitial method checks the flag first and then loads the next ad.
 */
using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
public class MasterCenter_IOS : MonoBehaviour {
	private static MasterCenter_IOS master;
	private InterstitialAd AdmobInterstitial;
	private string admobFullAdsId = "YOUR_ADMOB_INTERSTITIAL_ID";
	private string admobBannerID = "YOUR_ADMOB_BANNER_ID";
	private string leaderboardID = "YOUR_LEADERBOARD_ID";
	private BannerView bannerView;
	public static bool Init = false;

	public static MasterCenter_IOS Instance {
		get {
			return master;
		}
	}

	void Awake() {
		// A second copy from a reloaded scene is destroyed, so Instance keeps pointing at the
		// first one.
		if (master != null) {
			Destroy (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			master = this;
			Initialize ();
		}
	}

	private void Initialize()
	{	
		// When the flag is 1, no banner or interstitial is created, which is why the banner
		// methods check for null.
		if(PurchaseHandle.iRemoveAds == 1)
		{
			return;
		}

		AppLovin.InitializeSdk ();
		AppLovin.PreloadInterstitial ();

		RequestAdmobInterstitial ();
		RequestBanner();
	}

	void loadFriends()
	{
	}

	public void ShowAppLovinInterstitial()
	{
		if(PurchaseHandle.iRemoveAds == 1)
		{
			return;
		}
		AppLovin.ShowInterstitial ();
		AppLovin.PreloadInterstitial ();
	}

	public void ShowAdsFirst()
	{
		if(PurchaseHandle.iRemoveAds == 1)
		{
			return;
		}
		AppLovin.ShowInterstitial ();
		RequestAdmobInterstitial ();
		AppLovin.PreloadInterstitial ();
	}
	public void ShowAdmobAds()
	{
		if(PurchaseHandle.iRemoveAds == 1)
		{
			return;
		}
		// Falls back to AppLovin when the AdMob ad has not finished loading. Either way, new ads
		// are requested for the next call.
		if (this.AdmobInterstitial.IsLoaded()) {
			this.AdmobInterstitial.Show ();
		}
		else {
			AppLovin.ShowInterstitial ();
		}
		RequestAdmobInterstitial ();
		AppLovin.PreloadInterstitial ();
	}
	void RequestAdmobInterstitial()
	{
		// Each call replaces the interstitial object with a new one and starts loading it.
		this.AdmobInterstitial = new InterstitialAd(admobFullAdsId);
		this.AdmobInterstitial.LoadAd(createAdmobRequest ());
	}
	/// <summary>
	/// Builds the request used for interstitials, with test devices and targeting fields. The
	/// banner uses a plain request instead.
	/// </summary>
	AdRequest createAdmobRequest () {
		return new AdRequest.Builder ()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
			.AddKeyword("game")
			.SetGender(Gender.Male)
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", "9B30FF")
			.Build ();
	}

	#region Banner Admob
	void RequestBanner()
	{
		// The banner uses the standard banner size and sits at the bottom of the screen.
		bannerView = new BannerView(admobBannerID, AdSize.Banner , AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}
	public void ShowBanner()
	{
		if(PurchaseHandle.iRemoveAds == 1)
		{
			return;
		}
		if (bannerView != null)
			bannerView.Show ();
	}
	public void HideBanner()
	{
		if(bannerView != null)
		bannerView.Hide ();
	}
	#endregion

	public void ShowMoreGames()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Developer");
	}

	#region Leaderboard
	public void Leaderboard_Publish(int score)
	{
		// The callback ignores the success flag.
		Social.ReportScore (score, leaderboardID, success => {});
	}
	public void Leaderboard_ShowLeaderboard()
	{
		Social.ShowLeaderboardUI ();
	}

	public void GameCenter()
	{
	}
	#endregion
	#region Share
	public void RateApp()
	{
		Application.OpenURL (appURL);
	}
	public void ShareFacebook()
	{
		// The store link is escaped so it travels as one query value.
		Application.OpenURL ("https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString (appURL));
	}
	public void ShareTwitter()
	{
		Application.OpenURL ("https://twitter.com/intent/tweet?url=" + Uri.EscapeDataString (appURL));
	}
	// Instagram has no web share link, so this opens its page.
	public void ShareInstagram()
	{
		Application.OpenURL ("https://www.instagram.com/");
	}
	private string appURL = "https://play.google.com/store/apps/details?id=com.example.game";
	#endregion
}
