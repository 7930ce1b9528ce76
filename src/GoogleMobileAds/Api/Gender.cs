/*
 * Gender values for the ad API, with Unknown as the first.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
