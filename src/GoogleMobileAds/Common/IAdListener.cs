/*
 * Callbacks an ad client fires when an ad loads, fails with a message, opens, closes or leaves the
 * application.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(String message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
