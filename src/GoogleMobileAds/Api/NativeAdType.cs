namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents different types of native ads. Determined by the ad network.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Its only type is custom template.
        /// </summary>
        CustomTemplate = 0
    }
}
