using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// Client for managing an interstitial ad.
	/// </summary>
	public interface IInterstitialClient
	{
		/// <summary>
		/// Occurs when an interstitial ad is opened.
		/// </summary>
		event EventHandler<EventArgs> OnAdOpening;
		
		/// <summary>
		/// Occurs when the user is about to return to the application after clicking on an ad.
		/// </summary>
		event EventHandler<EventArgs> OnAdClosed;
		
		/// <summary>
		/// Occurs when the ad is an in-application purchase and the user clicks on the ad.
		/// </summary>
		event EventHandler<EventArgs> OnAdLeavingApplication;

		/// <summary>
		/// Occurs when an ad is loaded.
		/// </summary>
		event EventHandler<EventArgs> OnAdLoaded;
		
		/// <summary>
		/// Occurs when an ad failed to load.
		/// </summary>
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		
		/// <summary>
		/// Creates an interstitial ad.
		/// </summary>
		/// <param name="adUnitId">Ad unit identifier.</param>
		void CreateInterstitialAd(string adUnitId);
		
		/// <summary>
		/// Loads an ad
		/// </summary>
		/// <param name="request">Request.</param>
		void LoadAd(AdRequest request);
		
		/// <summary>
		/// Determines if the ad is loaded
		/// </summary>
		/// <returns><c>true</c>, if loaded, <c>false</c> otherwise.</returns>
		bool IsLoaded();

		/// <summary>
		/// Shows the interstitial.
		/// </summary>
		void ShowInterstitial();
		
		/// <summary>
		/// Destroys the interstitial.
		/// </summary>
		void DestroyInterstitial();
	}
}
