// Stand-in for the Google Mobile Ads Unity plug-in (GoogleMobileAds.Api), as admob_v4 calls it.
// No ad service is reached: loads succeed on a later frame and each step prints what it does.
// Only the members that the game calls are here.
using System;
using UnityEngine;
using UnityHost;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>Tests only: makes every banner, interstitial and rewarded load fail.</summary>
        public static bool TestFailLoads;

        public static void Initialize(string appId) { Debug.Log("ADMOB: initialize " + appId); }
    }

    public class AdRequest
    {
        public bool TagForChildDirectedTreatment { get; private set; }

        public class Builder
        {
            bool child_directed;
            public Builder TagForChildDirectedTreatment(bool value) { child_directed = value; return this; }
            /// <summary>
            /// The device id is dropped in this stub, unlike the plug-in's builder, which adds it
            /// to the request's test devices.
            /// </summary>
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest { TagForChildDirectedTreatment = child_directed }; }
        }
    }

    public class AdSize
    {
        /// <summary>
        /// This size carries no width or height, unlike the plug-in's standard 320 by 50 banner.
        /// </summary>
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        readonly string ad_unit_id;
        readonly AdPosition position;
        bool destroyed;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            ad_unit_id = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("ADMOB: load banner " + ad_unit_id + " (" + position + ")");
            bool fail = MobileAds.TestFailLoads;
            Host.Post(() => {
                if (destroyed) return;
                if (fail) {
                    Debug.Log("ADMOB: banner failed to load");
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                } else {
                    Debug.Log("ADMOB: banner loaded");
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// Show and Hide only print here and draw nothing, unlike the plug-in, which shows and
        /// hides a native banner view.
        /// </summary>
        public void Show() { Debug.Log("ADMOB: show banner (" + position + ")"); }
        public void Hide() { Debug.Log("ADMOB: hide banner"); }
        public void Destroy() { destroyed = true; Debug.Log("ADMOB: destroy banner"); }
    }

    public class InterstitialAd
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        readonly string ad_unit_id;
        bool loaded, destroyed;

        public InterstitialAd(string adUnitId) { ad_unit_id = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("ADMOB: load interstitial " + ad_unit_id);
            bool fail = MobileAds.TestFailLoads;
            Host.Post(() => {
                if (destroyed) return;
                if (fail) {
                    Debug.Log("ADMOB: interstitial failed to load");
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                } else {
                    Debug.Log("ADMOB: interstitial loaded");
                    loaded = true;
                }
            });
        }

        public bool IsLoaded() { return loaded; }

        /// <summary>The player closes the ad on a later frame.</summary>
        public void Show()
        {
            Debug.Log("ADMOB: show interstitial");
            loaded = false;
            Host.Post(() => {
                Debug.Log("ADMOB: interstitial closed");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            Debug.Log("ADMOB: destroy interstitial");
            destroyed = true;
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        bool loaded;

        RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Debug.Log("ADMOB: load rewarded video " + adUnitId);
            loaded = false;
            bool fail = MobileAds.TestFailLoads;
            Host.Post(() => {
                if (fail) {
                    Debug.Log("ADMOB: rewarded video failed to load");
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                } else {
                    Debug.Log("ADMOB: rewarded video loaded");
                    loaded = true;
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public bool IsLoaded() { return loaded; }

        /// <summary>Opening, started, rewarded and closed each arrive on a later frame.</summary>
        public void Show()
        {
            if (!loaded) return;
            Debug.Log("ADMOB: show rewarded video");
            loaded = false;
            Host.Post(() => {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                Host.Post(() => {
                    OnAdStarted?.Invoke(this, EventArgs.Empty);
                    Host.Post(() => {
                        Debug.Log("ADMOB: rewarded video watched to the end");
                        // The reward is always fixed here, and it always arrives after the video
                        // starts. The plug-in passes the type and amount set up for the ad unit,
                        // and only when the video is watched.
                        OnAdRewarded?.Invoke(this, new Reward { Type = "diamonds", Amount = 1 });
                        Host.Post(() => {
                            Debug.Log("ADMOB: rewarded video closed");
                            OnAdClosed?.Invoke(this, EventArgs.Empty);
                        });
                    });
                });
            });
        }
    }
}
