namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // This interface should be implemented by a client that controls the
    // properties of the Mobile Ads mediation object.
    public interface IMobileAdsClient
    {
        // Initializes the Google Mobile Ads library.
        void Initialize(string appId);
    }
}
