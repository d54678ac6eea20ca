/*
 * Operations a platform interstitial client provides: create one for an ad unit, load a request,
 * ask whether it is loaded, show it, destroy it, and register an in-app purchase listener with the
 * Android public key.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(
            string adUnitId);

        void LoadAd(
            AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        void SetInAppPurchaseParams(
            IInAppPurchaseListener listener,
            string androidPublicKey);
    }
}
