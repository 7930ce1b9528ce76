/*
 * Initializes ads with an app id and sets volume, muting and iOS background pausing.
 */
namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
        void SetApplicationVolume(float volume);
        void SetApplicationMuted(bool muted);
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
