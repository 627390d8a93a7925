// Stand-in for the AdColony video ad service's plug-in (not the plug-in itself): configured zones
// always have an ad, and every ad shown is watched to the end. Callbacks arrive on a later frame.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
    public delegate void VideoFinishedDelegate(bool ad_was_shown);
    public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);
    public delegate void V4VCResultDelegate(bool success, string name, int amount);
    public static event VideoFinishedDelegate OnVideoFinished;
    public static event AdAvailabilityChangeDelegate OnAdAvailabilityChange;
    public static event V4VCResultDelegate OnV4VCResult;

    const string rewardName = "coins";
    const int rewardAmount = 10;

    static readonly HashSet<string> zones = new HashSet<string>();
    static Dispatcher dispatcher;

    /// <summary>Each zone is reported available on the next frame.</summary>
    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        zones.Clear();
        zones.UnionWith(zoneIds);
        foreach (string zone in zoneIds)
            Later(() => OnAdAvailabilityChange?.Invoke(true, zone));
    }

    public static bool IsVideoAvailable(string zoneId) { return zones.Contains(zoneId); }

    public static bool IsV4VCAvailable(string zoneId) { return zones.Contains(zoneId); }

    public static bool ShowVideoAd(string zoneId)
    {
        if (!IsVideoAvailable(zoneId))
            return false;
        Later(() => OnVideoFinished?.Invoke(true));
        return true;
    }

    /// <summary>No pop-up is shown; the same as ShowV4VC.</summary>
    public static bool OfferV4VC(bool postPopup, string zoneId) { return ShowV4VC(postPopup, zoneId); }

    public static bool ShowV4VC(bool postPopup, string zoneId)
    {
        if (!IsV4VCAvailable(zoneId))
            return false;
        Later(() =>
        {
            OnVideoFinished?.Invoke(true);
            OnV4VCResult?.Invoke(true, rewardName, rewardAmount);
        });
        return true;
    }

    public static string StatusForZone(string zoneId) { return zones.Contains(zoneId) ? "active" : "off"; }

    static void Later(System.Action callback)
    {
        if (dispatcher == null)
            dispatcher = new GameObject("Video ad callbacks").AddComponent<Dispatcher>();
        dispatcher.pending.Add((Time.frameCount, callback));
    }

    /// <summary>Runs callbacks queued on an earlier frame.</summary>
    class Dispatcher : MonoBehaviour
    {
        public readonly List<(int frame, System.Action callback)> pending = new List<(int, System.Action)>();

        void Update()
        {
            List<(int frame, System.Action callback)> due = pending.FindAll(p => p.frame < Time.frameCount);
            pending.RemoveAll(p => p.frame < Time.frameCount);
            foreach (var p in due)
                p.callback();
        }
    }
}
