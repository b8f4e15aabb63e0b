// Stand-in for the Google Mobile Ads plugin's BannerView, InterstitialAd, AdRequest and AdSize. No ad
// network is reached: each ad that is shown or hidden is logged, and a requested interstitial counts
// as loaded one second (real time) after LoadAd.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public Builder AddKeyword(string keyword) => this;
			public Builder SetGender(Gender gender) => this;
			public Builder SetBirthday(DateTime birthday) => this;
			public Builder TagForChildDirectedTreatment(bool tag) => this;
			public Builder AddExtra(string key, string value) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd(AdRequest request) { }
		public void Show() => Debug.Log("AdMob banner shown");
		public void Hide() => Debug.Log("AdMob banner hidden");
	}

	public class InterstitialAd
	{
		float loadedAt = float.MaxValue;
		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) => loadedAt = Time.realtimeSinceStartup + 1;
		public bool IsLoaded() => Time.realtimeSinceStartup >= loadedAt;
		public void Show() => Debug.Log("AdMob interstitial shown");
	}
}
