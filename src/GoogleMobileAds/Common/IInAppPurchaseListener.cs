/*
 * Callbacks for reporting a finished in-app purchase and for asking whether a SKU is a valid
 * purchase.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    interface IInAppPurchaseListener
    {
        void FireOnInAppPurchaseFinished(
            IInAppPurchaseResult result);

        bool FireIsValidPurchase(
            string sku);
    }
}
