// Stand-in for the rewarded-video and interstitial ad service's plug-in (not the plug-in itself): an
// offer or ad is always there and is always watched to the end. Answers arrive at once.
using System;
using UnityEngine;

// The error events are there for the callers to subscribe to; this stand-in never fails.
#pragma warning disable CS0067

namespace SponsorPay
{
    public class SponsorPayPlugin
    {
        public event Action<string> OnNativeExceptionReceived;
        public event Action<bool> OnBrandEngageRequestResponseReceived;
        public event Action<string> OnBrandEngageRequestErrorReceived;
        public event Action<string> OnBrandEngageResultReceived;
        public event Action<bool> OnInterstitialRequestResponseReceived;
        public event Action<string> OnInterstitialRequestErrorReceived;
        public event Action<string> OnInterstitialStatusCloseReceived;
        public event Action<string> OnInterstitialStatusErrorReceived;

        bool logging;

        /// <summary>Returns the session token.</summary>
        public string Start(string appId, string userId, string securityToken)
        {
            return Guid.NewGuid().ToString("N");
        }

        public void EnableLogging(bool shouldEnableLogging) { logging = shouldEnableLogging; }

        public void RequestBrandEngageOffers(string currencyName, bool queryVCS)
        {
            OnBrandEngageRequestResponseReceived?.Invoke(true);
        }

        /// <summary>The video is reported watched to the end.</summary>
        public void StartBrandEngage()
        {
            Log("rewarded video shown");
            OnBrandEngageResultReceived?.Invoke("CLOSE_FINISHED");
        }

        public void RequestInterstitialAds()
        {
            OnInterstitialRequestResponseReceived?.Invoke(true);
        }

        public void ShowInterstitialAd()
        {
            Log("interstitial shown");
            OnInterstitialStatusCloseReceived?.Invoke("CLOSE_FINISHED");
        }

        void Log(string text)
        {
            if (logging)
                Debug.Log("Ad service plug-in: " + text);
        }
    }

    /// <summary>One per scene: it gives the scene a fresh plug-in.</summary>
    public class SponsorPayPluginMonoBehaviour : MonoBehaviour
    {
        public static SponsorPayPlugin PluginInstance;

        void Awake() { PluginInstance = new SponsorPayPlugin(); }

        void OnDestroy() { PluginInstance = null; }
    }
}
