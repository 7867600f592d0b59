namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Platform back end for interstitials. CreateInterstitialAd comes before LoadAd, and
    /// ShowInterstitial only shows an ad once IsLoaded is true.
    /// </summary>
    public interface IInterstitialClient
    {
        // Sent when an interstitial ad is received.
        event EventHandler<EventArgs> OnAdLoaded;

        // Sent when an interstitial ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Sent when an interstitial ad is opened.
        event EventHandler<EventArgs> OnAdOpening;

        // Sent when an interstitial ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Sent when the interstitial ad does something causing the
        // application to lose focus.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an interstitial view.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad for an interstitial view asynchronously.
        void LoadAd(AdRequest request);

        // Returns true if an interstitial ad has loaded.
        bool IsLoaded();

        // Displays the interstitial ad if one is loaded.
        void ShowInterstitial();

        // Destroys an interstitial view.
        void DestroyInterstitial();
    }
}
