// Stand-in for the ad SDK's API types: empty, only named by interfaces.
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad request; holds nothing in this stand-in.
    /// </summary>
    public class AdRequest { }

    /// <summary>
    /// Arguments of a failed ad load; holds nothing in this stand-in.
    /// </summary>
    public class AdFailedToLoadEventArgs : System.EventArgs { }

    /// <summary>
    /// Arguments of a custom native ad event; holds nothing in this stand-in.
    /// </summary>
    public class CustomNativeEventArgs : System.EventArgs { }
}
