/// <summary>
/// Holds the AdColony app ID and its interstitial and V4VC zone IDs as settable static strings.
/// </summary>
public static class AdConfig
{
    public static string adcolonyAppID = "YOUR_ADCOLONY_APP_ID";
    public static string adcolonyInterstitialZoneID = "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID";
    public static string adcolonyV4VCZoneID = "YOUR_ADCOLONY_V4VC_ZONE_ID";
}
