// Stand-in for Google's AdMob plug-in (GoogleMobileAds.Api). No ad is fetched: a load makes the
// ad ready and raises AdLoaded (or AdFailedToLoad while a test asks for failures); showing an
// interstitial raises AdOpened and AdClosed and uses it up.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return request; }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public abstract class AdView
    {
        /// <summary>How many loads still fail; only a test sets it.</summary>
        public static int failingLoads;
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        protected bool loaded;

        public void LoadAd(AdRequest request)
        {
            if (failingLoads > 0)
            {
                failingLoads--;
                AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                return;
            }
            loaded = true;
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected void RaiseOpenedAndClosed()
        {
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : AdView
    {
        public InterstitialAd(string adUnitId) { }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            RaiseOpenedAndClosed();
        }
    }

    public class BannerView : AdView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void Show() { }
        public void Hide() { }
    }
}
