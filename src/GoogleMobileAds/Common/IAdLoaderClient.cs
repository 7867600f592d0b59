using GoogleMobileAds.Api;

using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Implementations raise one of these two events for each LoadAd call.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Event fired when a native ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Event fired when a custom native ad has loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad for the native ad object.
        void LoadAd(AdRequest request);
    }
}
