using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// Client for loading ads.
	/// </summary>
	public interface IAdLoaderClient
	{
		/// <summary>
		/// Raised when a custom native template ad has loaded.
		/// </summary>
		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		
		/// <summary>
		/// Loads an ad.
		/// </summary>
		/// <param name="request">Request.</param>
		void LoadAd(AdRequest request);
	}
}
