// Stand-ins for the ad SDKs: the interstitial call, the banner SDK and the rewarded video receiver on
// the "UnityAds" object. Each prints what it was asked and shows no ad.
using System;
using UnityEngine;

public static class AlternateAdCall
{
	public static void CallInterstitialAd(string placement) { Console.WriteLine("Interstitial ad asked for: " + placement); }
}

public class UnityAdsController : MonoBehaviour
{
	public void ShowUnityVideo() { Console.WriteLine("Video ad asked for"); }
}

namespace GssAdSdk
{
	public static class MelrovikAds
	{
		public static void destroyBanners() { Console.WriteLine("Banners destroyed"); }
	}
}
