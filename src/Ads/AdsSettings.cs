/*
 * Holds the AdMob ad unit identifier as one shared constant.
 */
using GoogleMobileAds.Api;

namespace Ads
{
    public static class AdsSettings
    {
        public const string ADMOB_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    }
}
