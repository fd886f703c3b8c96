namespace GoogleMobileAds.Common
{
    // This interface is required by platform implementations of MobileAds.
    public interface IMobileAdsClient
    {
        // Initialize.
        void Initialize(string appId);

        // Sets the application's volume. This makes sure the volume of any
        // HTML5 videos will match that of the game. Volume range is [0,1].
        void SetApplicationVolume(float volume);

        // Indicates to the ads SDK whether the application's audio is muted.
        void SetApplicationMuted(bool muted);
    }
}
