// SKELETON
using System;
using UnityEngine;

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
        public string Start(string appId, string userId, string securityToken) { throw new NotImplementedException(); }
        public void EnableLogging(bool shouldEnableLogging) { throw new NotImplementedException(); }
        public void RequestBrandEngageOffers(string currencyName, bool queryVCS) { throw new NotImplementedException(); }
        public void StartBrandEngage() { throw new NotImplementedException(); }
        public void RequestInterstitialAds() { throw new NotImplementedException(); }
        public void ShowInterstitialAd() { throw new NotImplementedException(); }
    }

    public class SponsorPayPluginMonoBehaviour : MonoBehaviour
    {
        public static SponsorPayPlugin PluginInstance;
    }
}
