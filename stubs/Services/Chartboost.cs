// Stand-in for the Chartboost ad service (ChartboostSDK). No ad is fetched: a cached ad becomes
// ready and raises its cached event; showing it raises its display, (for a rewarded video) its
// completion, dismiss and close events, and it is cached again when auto-caching is on.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public enum CBImpressionError { Internal, NoAdFound, NetworkFailure }

    public static class Chartboost
    {
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps, didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
        public static event Action<CBLocation> didDismissMoreApps, didCloseMoreApps, didClickMoreApps, didCacheMoreApps, didDisplayMoreApps;
        public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo;
        public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayMoreApps, shouldDisplayRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        /// <summary>Whether the viewer watches a rewarded video to the end; only a test sets it.</summary>
        public static bool watchesToEnd = true;
        static readonly HashSet<string> cached = new HashSet<string>();
        static bool autoCache;

        /// <summary>
        /// Ignored in this stub; in the Chartboost SDK it sets whether a click on an ad waits for
        /// the game to confirm it.
        /// </summary>
        public static void setShouldPauseClickForConfirmation(bool shouldPause) { }
        public static void setAutoCacheAds(bool autoCacheAds) { autoCache = autoCacheAds; }

        /// <summary>
        /// Caching succeeds at once here, so the didFailToLoad events are never raised, whereas the
        /// SDK fetches the ad over the network and can fail.
        /// </summary>
        public static void cacheInterstitial(CBLocation location) { Cache("interstitial", location, didCacheInterstitial); }
        public static void cacheRewardedVideo(CBLocation location) { Cache("video", location, didCacheRewardedVideo); }
        public static void cacheMoreApps(CBLocation location) { Cache("moreApps", location, didCacheMoreApps); }
        public static bool hasInterstitial(CBLocation location) { return cached.Contains("interstitial" + location); }
        public static bool hasRewardedVideo(CBLocation location) { return cached.Contains("video" + location); }
        public static bool hasMoreApps(CBLocation location) { return cached.Contains("moreApps" + location); }

        public static void showInterstitial(CBLocation location)
        {
            if (Show("interstitial", location, shouldDisplayInterstitial, didDisplayInterstitial))
                Finish("interstitial", location, didDismissInterstitial, didCloseInterstitial, didCacheInterstitial);
        }

        public static void showMoreApps(CBLocation location)
        {
            if (Show("moreApps", location, shouldDisplayMoreApps, didDisplayMoreApps))
                Finish("moreApps", location, didDismissMoreApps, didCloseMoreApps, didCacheMoreApps);
        }

        /// <summary>
        /// All of the video's events fire before this call returns; the SDK shows the video and
        /// reports them later.
        /// </summary>
        public static void showRewardedVideo(CBLocation location)
        {
            if (!Show("video", location, shouldDisplayRewardedVideo, didDisplayRewardedVideo)) return;
            if (watchesToEnd) didCompleteRewardedVideo?.Invoke(location, 0);
            Finish("video", location, didDismissRewardedVideo, didCloseRewardedVideo, didCacheRewardedVideo);
        }

        static void Cache(string kind, CBLocation location, Action<CBLocation> didCache)
        {
            cached.Add(kind + location);
            didCache?.Invoke(location);
        }

        static bool Show(string kind, CBLocation location, Func<CBLocation, bool> shouldDisplay, Action<CBLocation> didDisplay)
        {
            if (!cached.Contains(kind + location) || (shouldDisplay != null && !shouldDisplay(location))) return false;
            cached.Remove(kind + location);
            didDisplay?.Invoke(location);
            return true;
        }

        static void Finish(string kind, CBLocation location, Action<CBLocation> didDismiss, Action<CBLocation> didClose, Action<CBLocation> didCache)
        {
            didDismiss?.Invoke(location);
            didClose?.Invoke(location);
            if (autoCache) Cache(kind, location, didCache);
        }

        internal static void Reset()
        {
            didFailToLoadInterstitial = didFailToLoadMoreApps = didFailToLoadRewardedVideo = null;
            didDismissInterstitial = didCloseInterstitial = didClickInterstitial = didCacheInterstitial = didDisplayInterstitial = null;
            didDismissMoreApps = didCloseMoreApps = didClickMoreApps = didCacheMoreApps = didDisplayMoreApps = null;
            didDismissRewardedVideo = didCloseRewardedVideo = didClickRewardedVideo = didCacheRewardedVideo = didDisplayRewardedVideo = null;
            shouldDisplayInterstitial = shouldDisplayMoreApps = shouldDisplayRewardedVideo = null;
            didCompleteRewardedVideo = null;
            cached.Clear();
            autoCache = false;
            watchesToEnd = true;
        }
    }
}
