using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform back end for native express views. Either create overload takes the place from an
    /// AdPosition or from x and y, and it must run before LoadAd, Show or Hide.
    /// </summary>
    public interface INativeExpressAdClient
    {
        //Sent when an ad has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        //Sent when an ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        //Sent when an ad is opened.
        event EventHandler<EventArgs> OnAdOpening;

        //Sent when an ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        //Sent when the Native Express ad causes the user to exit the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        //Creates a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        //Creates a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        //Loads an ad for a native express ad view asynchronously.
        void LoadAd(AdRequest request);

        //Displays the native express ad view.
        void ShowNativeExpressAdView();

        //Hides the native express ad view.
        void HideNativeExpressAdView();

        //Destroys a native express ad view.
        void DestroyNativeExpressAdView();
    }
}
