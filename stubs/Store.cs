// Stand-in for the in-app store (GSSInAppPurchases): no purchase is made. It answers every
// purchase unpaid; only a test's own call (ApproveForTest) can make it approve.
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

public static class GSSInAppPurchases
{
    static bool approving;

    internal static void ApproveForTest(bool approve) => approving = approve;

    public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
    {
        Engine.Out.WriteLine("store: " + sku + (approving ? " paid" : " not paid"));
        if (approving) listener.PurchaseSuccessful(sku);
        else listener.PurchaseFailed(sku);
    }
}

namespace Stores
{
    /// <summary>The store that the stand-in answers for.</summary>
    public enum StoreKind
    {
        StandIn
    }
}
