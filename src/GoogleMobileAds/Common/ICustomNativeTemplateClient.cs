using GoogleMobileAds.Api;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Read access to the assets of one loaded custom template ad. The keys come from
    /// GetAvailableAssetNames, and RecordImpression applies on first display.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the ID associated with the ad's template.
        string GetTemplateId();

        // Returns the bytes associated with an image asset by asset key.
        byte[] GetImageByteArray(string key);

        // Returns a list of strings that holds the asset keys of the ad's assets.
        List<string> GetAvailableAssetNames();

        // Returns a string for an asset by asset key.
        string GetText(string key);

        // Called when the user triggers an action on the assetName asset for the
        // ad.
        void PerformClick(string assetName);

        // Called when the native ad has been shown for the first time.
        void RecordImpression();
    }
}
