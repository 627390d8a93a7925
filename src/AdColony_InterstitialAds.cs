/*
 * Connects the AdColony interstitial video zone to the AdProvider base. Start subscribes to
 * AdColony's finish and availability events, configures the SDK with both zone IDs, and marks a
 * request as in progress. Availability events for the interstitial zone then set the state to
 * available or unavailable. OnShowAd plays the video, and the finish event closes the ad only if
 * this class started it.
 */
using UnityEngine;

public class AdColony_InterstitialAds : AdProvider
{
    /// <summary>
    /// Guards OnVideoFinished so that only a video started by OnShowAd closes this interstitial.
    /// </summary>
    bool isAdColonyInterstitialAdActive;

    public override string GetNetworkName()
    {
        return "Ad Colony"; 
    }

    public override bool isAdAvailable
    {
        get
        {
            return AdColony.IsVideoAvailable(AdConfig.adcolonyInterstitialZoneID);
        }
    }

    public void Start()
    {
        AdColony.OnVideoFinished += OnVideoFinished;
        AdColony.OnAdAvailabilityChange += OnAdAvailabilityChange;

        initInterstitials();

        state = State.AdRequestInProgress;
    }

    void initInterstitials()
    {
        AdColony.Configure("version:1.0,store:google", AdConfig.adcolonyAppID, new string[] { AdConfig.adcolonyV4VCZoneID, AdConfig.adcolonyInterstitialZoneID });

        Log("Initialized on " + gameObject.name);
    }

    protected override void OnRequestAd()
    {
    }

    protected override void OnShowAd()
    {
        Log(AdColony.StatusForZone(AdConfig.adcolonyInterstitialZoneID));

        isAdColonyInterstitialAdActive = true;
        AdColony.ShowVideoAd(AdConfig.adcolonyInterstitialZoneID);
    }

    void OnVideoFinished(bool ad_was_shown)
    {
        if (isAdColonyInterstitialAdActive)
        {
            isAdColonyInterstitialAdActive = false;
            Log("OnVideoFinished and ad_was_shown = " + ad_was_shown.ToString());
            CloseInterstitialAd(ad_was_shown);
        }
    }

    void OnAdAvailabilityChange(bool available, string zoneId)
    {
        // Events for other zones, such as the rewarded zone, are ignored here.
        if (zoneId.Equals(AdConfig.adcolonyInterstitialZoneID))
        {
            if (available)
            {
                state = State.AdAvailable;
            }
            else
            {
                state = State.AdUnavailable;
            }
        }
    }
}
