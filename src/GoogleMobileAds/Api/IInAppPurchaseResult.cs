/*
 * A completed in-app purchase: its product ID and a call that finishes it.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseResult
    {
        void FinishPurchase();

        String ProductId
        {
            get;
        }
    }
}
