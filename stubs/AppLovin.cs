// Stand-in for the AppLovin ad SDK: no ad network is reached; what it shows is logged.
using UnityEngine;

public static class AppLovin
{
	public static void InitializeSdk() => Debug.Log("AppLovin SDK initialised");
	public static void PreloadInterstitial() { }
	public static void ShowInterstitial() => Debug.Log("AppLovin interstitial shown");
}
