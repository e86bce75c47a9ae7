// Stand-in for the AdMob plug-in (GoogleMobileAds.Api): an interstitial loads on the next frame while the
// device is online, and raises OnAdFailedToLoad when it is offline; showing it prints its ad unit.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            bool online = Application.internetReachability != NetworkReachability.NotReachable;
            EngineHost.Post(() =>
            {
                if (online) loaded = true;
                else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network error" });
            });
        }

        public bool IsLoaded() => loaded;

        public void Destroy() => loaded = false;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("AdMob showed interstitial " + adUnitId);
        }
    }
}
