// SKELETON
using UnityEngine;

public abstract class AdProvider : MonoBehaviour
{
    public enum State { Idle, AdRequestInProgress, AdAvailable, AdUnavailable, AdShowing }
    protected State state;
    public abstract string GetNetworkName();
    public abstract bool isAdAvailable { get; }
    protected abstract void OnRequestAd();
    protected abstract void OnShowAd();
    public void RequestAd() { throw new System.NotImplementedException(); }
    public void ShowAd() { throw new System.NotImplementedException(); }
    protected void Log(string text) { throw new System.NotImplementedException(); }
    protected void CloseInterstitialAd(bool adWasShown) { throw new System.NotImplementedException(); }
    protected void CloseRewardedAd(bool success) { throw new System.NotImplementedException(); }
}
