// Stand-in for the mobile ads library's API types (GoogleMobileAds.Api) that the interfaces in
// src/GoogleMobileAds/Common name; nothing in the game calls them.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
