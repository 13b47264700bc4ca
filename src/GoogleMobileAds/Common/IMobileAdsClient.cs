namespace GoogleMobileAds.Common
{
	/// <summary>
	/// Client for ads
	/// </summary>
	public interface IMobileAdsClient
	{
		/// <summary>
		/// Initialize the specified appId.
		/// </summary>
		/// <param name="appId">App identifier.</param>
		void Initialize(string appId);
	}
}
