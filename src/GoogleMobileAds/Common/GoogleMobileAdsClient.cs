/*
 * Declares contracts with no implementations: one interface of callbacks for ad lifecycle events,
 * and two client interfaces, for banner and interstitial ads, that take an ad unit id and an
 * AdRequest.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Common
{
    // Interface for callbacks to communicate with the GoogleMobileAds Plugin.
    interface IAdListener
    {
        void FireAdLoaded();
        /// <summary>
        /// The only callback that carries data, a message string passed with the failure.
        /// </summary>
        void FireAdFailedToLoad(string message);
        void FireAdOpened();
        void FireAdClosing();
        void FireAdClosed();
        void FireAdLeftApplication();
    }

    // Interface encapsulating communication with the Google Mobile Ads SDK.
    interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }

    interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns a bool, so callers can check the interstitial's state before calling
        /// ShowInterstitial.
        /// </summary>
        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
