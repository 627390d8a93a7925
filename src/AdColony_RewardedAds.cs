/*
 * Connects AdColony's V4VC rewarded zone to the AdProvider base. Start subscribes to the finish,
 * reward-result and availability events and marks a request as in progress. Availability comes
 * from zone events or from a direct poll in OnRequestAd. OnShowAd plays the rewarded video. The ad
 * is closed from OnV4VCResult with its success flag, not from the finish event, which only logs.
 */
using UnityEngine;
using System.Collections;

public class AdColony_RewardedAds : AdProvider
{
    public override string GetNetworkName()
    {
        return "Ad Colony"; 
    }

    public override bool isAdAvailable
    {
        get
        {
            return AdColony.IsV4VCAvailable(AdConfig.adcolonyV4VCZoneID);
        }
    }

    public void Start()
    {
        AdColony.OnVideoFinished += OnVideoFinished;
        AdColony.OnV4VCResult += OnV4VCResult;
        AdColony.OnAdAvailabilityChange += OnAdAvailabilityChange;

        // The coroutine only waits 20 seconds and then logs. The state below is set at once,
        // before the coroutine finishes.
        StartCoroutine(initRewardedVideo());

        state = State.AdRequestInProgress;
    }

    IEnumerator initRewardedVideo()
    {
        yield return new WaitForSeconds(20.0f);
        Log("Initialized on " + gameObject.name);
    }

    /// <summary>
    /// Polls the SDK directly, so the state reflects availability at request time even if no
    /// availability event has arrived.
    /// </summary>
    protected override void OnRequestAd()
    {
        if (AdColony.IsV4VCAvailable(AdConfig.adcolonyV4VCZoneID))
        {
            state = State.AdAvailable;
        }
        else
        {
            state = State.AdUnavailable;
        }
    }

    protected override void OnShowAd()
    {
        bool prepopup = false;
        bool postpopup = false;
        if (prepopup)
        {
            AdColony.OfferV4VC(postpopup, AdConfig.adcolonyV4VCZoneID);
        }
        else
        {
            AdColony.ShowV4VC(postpopup, AdConfig.adcolonyV4VCZoneID);
        }
    }

    /// <summary>
    /// Passes the success flag on to CloseRewardedAd; the name and amount are only logged.
    /// </summary>
    void OnV4VCResult(bool success, string name, int amount)
    {
        if (success)
        {
            Log("V4VC SUCCESS: name = " + name + ", amount = " + amount);
            CloseRewardedAd(true);
        }
        else
        {
            Log("V4VC FAILED!");
            CloseRewardedAd(false);
        }
    }

    void OnVideoFinished(bool ad_was_shown)
    {
        Debug.Log("On Video Finished and ad_was_shown = " + ad_was_shown.ToString());
    }

    void OnAdAvailabilityChange(bool available, string zoneId)
    {
        if (zoneId.Equals(AdConfig.adcolonyV4VCZoneID))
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
