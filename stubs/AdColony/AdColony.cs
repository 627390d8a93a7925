// SKELETON
public static class AdColony
{
    public delegate void VideoFinishedDelegate(bool ad_was_shown);
    public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);
    public delegate void V4VCResultDelegate(bool success, string name, int amount);
    public static event VideoFinishedDelegate OnVideoFinished;
    public static event AdAvailabilityChangeDelegate OnAdAvailabilityChange;
    public static event V4VCResultDelegate OnV4VCResult;
    public static void Configure(string appVersion, string appId, params string[] zoneIds) { throw new System.NotImplementedException(); }
    public static bool IsVideoAvailable(string zoneId) { throw new System.NotImplementedException(); }
    public static bool IsV4VCAvailable(string zoneId) { throw new System.NotImplementedException(); }
    public static bool ShowVideoAd(string zoneId) { throw new System.NotImplementedException(); }
    public static bool OfferV4VC(bool postPopup, string zoneId) { throw new System.NotImplementedException(); }
    public static bool ShowV4VC(bool postPopup, string zoneId) { throw new System.NotImplementedException(); }
    public static string StatusForZone(string zoneId) { throw new System.NotImplementedException(); }
}
