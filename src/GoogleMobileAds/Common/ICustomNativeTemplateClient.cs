using System.Collections.Generic;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// Client for a custom native template ad.
	/// </summary>
	public interface ICustomNativeTemplateClient
	{
		/// <summary>
		/// Returns the template ID for this ad.
		/// </summary>
		/// <returns>The template ID.</returns>
		string GetTemplateId();

		/// <summary>
		/// Returns the image asset for the given key as a byte array.
		/// </summary>
		/// <returns>The image asset it found as a byte array, null otherwise.</returns>
		/// <param name="key">Asset key.</param>
		byte[] GetImageByteArray(string key);

		/// <summary>
		/// Returns a list the names of the assets available.
		/// </summary>
		/// <returns>List of available assets.</returns>
		List<string> GetAvailableAssetNames();

		/// <summary>
		/// Gets the text asset for the given key.
		/// </summary>
		/// <returns>The text for the given key.</returns>
		/// <param name="key">Key.</param>
		string GetText(string key);

		/// <summary>
		/// Performs the click action for the assets identifier by the assetName string.
		/// </summary>
		/// <param name="assetName">Asset name.</param>
		void PerformClick(string assetName);

		/// <summary>
		/// Records an impression
		/// </summary>
		void RecordImpression();
	}
}
