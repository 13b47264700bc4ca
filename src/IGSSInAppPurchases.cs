/*
 * Callbacks that report whether a purchase of a given SKU succeeded or failed.
 */
using UnityEngine;

public interface IGSSInAppPurchases  {

	void PurchaseSuccessful (string sku);

	void PurchaseFailed (string sku);
}
