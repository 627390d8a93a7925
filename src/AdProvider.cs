using UnityEngine;

/// <summary>
/// Base of one ad network's interstitial or rewarded ads. Subclasses request and show the ad and
/// close it through CloseInterstitialAd or CloseRewardedAd, which hand the result on as AdManager
/// does for its own network.
/// </summary>
public abstract class AdProvider : MonoBehaviour
{
    public enum State { Idle, AdRequestInProgress, AdAvailable, AdUnavailable, AdShowing }

    protected State state;

    public abstract string GetNetworkName();
    public abstract bool isAdAvailable { get; }
    protected abstract void OnRequestAd();
    protected abstract void OnShowAd();

    public void RequestAd()
    {
        state = State.AdRequestInProgress;
        OnRequestAd();
    }

    public void ShowAd()
    {
        if (!isAdAvailable)
        {
            Log("ShowAd: no ad available");
            return;
        }
        state = State.AdShowing;
        OnShowAd();
    }

    protected void Log(string text)
    {
        Debug.Log("AdProvider [" + GetNetworkName() + "]: " + text);
    }

    /// <summary>
    /// Closes like AdManager's own interstitial: the menu moves on and the ad-free reminder shows.
    /// </summary>
    protected void CloseInterstitialAd(bool adWasShown)
    {
        state = State.AdUnavailable;
        AdManager.Instance.OnSPInterstitialStatusCloseReceived(GetNetworkName() + (adWasShown ? ": ad shown" : ": ad not shown"));
    }

    /// <summary>
    /// Gives the video reward on success and reports a failed award otherwise, as AdManager does
    /// for its own rewarded videos.
    /// </summary>
    protected void CloseRewardedAd(bool success)
    {
        state = State.AdUnavailable;
        if (success)
        {
            Profile.Instance.WatchedVideoAd();
            Profile.Instance.GiveCurrencyAwardForVideoAd(true);
        }
        else
        {
            Profile.Instance.GiveCurrencyAwardForVideoAd(false);
        }
    }
}
