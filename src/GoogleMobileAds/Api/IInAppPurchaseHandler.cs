/*
 * Contract for an object that validates purchase SKUs, receives finished purchase results and
 * supplies the Android public key.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);

        String AndroidPublicKey
        {
            get;
        }
    }
}
