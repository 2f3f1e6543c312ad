// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api). No network here: an ad loads at
// once, and showing one prints a line that says so.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public int width, height;

        public AdSize(int width, int height) { this.width = width; this.height = height; }
    }

    public enum AdPosition { TopRight }

    public class InterstitialAd
    {
        string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            Console.WriteLine("Interstitial ad shown: " + adUnitId);
            loaded = false;
            if (OnAdOpening != null)
                OnAdOpening(this, EventArgs.Empty);
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }
    }

    public class NativeExpressAdView
    {
        string adUnitId;

        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { Show(); }
        public void Show() { Console.WriteLine("Native ad shown: " + adUnitId); }
        public void Hide() { Console.WriteLine("Native ad hidden: " + adUnitId); }
    }

    public class CustomNativeTemplateAd
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeTemplateAd nativeAd;
    }
}
