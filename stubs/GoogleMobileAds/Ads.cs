// Stand-in for the mobile-ads plug-in: no network; one dummy client prints what an ad would do.
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly IGoogleMobileAdsBannerClient client = new DummyClient();

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client.CreateBannerView(adUnitId, adSize, position);
		}

		/// <summary>
		/// Here LoadAd marks the ad as loaded at once; in the real plug-in the ad loads over the
		/// network, and IsLoaded stays false until it arrives.
		/// </summary>
		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
	}

	public class InterstitialAd
	{
		readonly IGoogleMobileAdsInterstitialClient client = new DummyClient();

		public InterstitialAd(string adUnitId) { client.CreateInterstitialAd(adUnitId); }

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public bool IsLoaded() { return client.IsLoaded(); }
		public void Show() { client.ShowInterstitial(); }
	}
}

namespace GoogleMobileAds.Common
{
	internal class DummyClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
	{
		string kind = "banner";
		bool loaded;

		public void CreateBannerView(string adUnitId, Api.AdSize adSize, Api.AdPosition position) { kind = "banner"; }
		public void CreateInterstitialAd(string adUnitId) { kind = "interstitial"; }

		public void LoadAd(Api.AdRequest request)
		{
			loaded = true;
			Debug.Log("ad: " + kind + " loaded");
		}

		public bool IsLoaded() { return loaded; }
		public void ShowBannerView() { Debug.Log("ad: banner shown"); }
		public void HideBannerView() { Debug.Log("ad: banner hidden"); }
		public void DestroyBannerView() { loaded = false; }
		public void ShowInterstitial() { Debug.Log("ad: interstitial shown"); }
		public void DestroyInterstitial() { loaded = false; }
		public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey) { }
	}
}
