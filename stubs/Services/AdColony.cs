// Stand-in for the AdColony ad service. No video is fetched: the zones given to Configure are
// ready; a video shown finishes at once, and a V4VC (rewarded) video reports its result, a success
// unless a test's own call says the viewer stopped early.
using System;
using System.Collections.Generic;

public static class AdColony
{
    public static Action<bool> OnVideoFinished;
    public static Action<bool, string, int> OnV4VCResult;
    /// <summary>Whether the viewer watches a rewarded video to the end; only a test sets it.</summary>
    public static bool watchesToEnd = true;
    static readonly HashSet<string> zones = new HashSet<string>();

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        foreach (string zone in zoneIds) if (zone != null) zones.Add(zone);
    }

    public static bool IsVideoAvailable(string zoneId) { return zoneId != null && zones.Contains(zoneId); }
    public static bool IsV4VCAvailable(string zoneId) { return IsVideoAvailable(zoneId); }

    public static bool ShowVideoAd(string zoneId)
    {
        if (!IsVideoAvailable(zoneId)) return false;
        OnVideoFinished?.Invoke(true);
        return true;
    }

    /// <summary>The pre-popup offer, which the viewer accepts.</summary>
    public static void OfferV4VC(bool postPopup, string zoneId) { ShowV4VC(postPopup, zoneId); }

    public static bool ShowV4VC(bool postPopup, string zoneId)
    {
        if (!IsV4VCAvailable(zoneId)) return false;
        OnVideoFinished?.Invoke(true);
        OnV4VCResult?.Invoke(watchesToEnd, zoneId, 0);
        return true;
    }

    internal static void Reset()
    {
        OnVideoFinished = null;
        OnV4VCResult = null;
        watchesToEnd = true;
        zones.Clear();
    }
}
