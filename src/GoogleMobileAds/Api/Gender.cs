namespace GoogleMobileAds.Api
{
    /// <summary>
    /// User's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Male and Female follow as 1 and 2.
        /// </summary>
        Unknown = 0,
        Male,
        Female,
    }
}
