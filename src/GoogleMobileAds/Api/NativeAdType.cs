namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad template ID is used to specify the native ad template to be used
    /// to render a given native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The custom template native ad format.
        /// </summary>
        CustomTemplate = 0
    }
}
