// Stand-in for the Google Mobile Ads SDK, rewarded video part (plain: no network; LoadAd loads at once, Show rewards at once).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        // Host-side: the next Show is closed without reward.
        public static bool NextResultFails;

        static RewardBasedVideoAd() { Host.OnReset += () => { instance = null; NextResultFails = false; }; }

        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        // Host-side: the ad unit of the last LoadAd and how many loads were requested.
        public string AdUnitId;
        public int LoadCount;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            AdUnitId = adUnitId;
            LoadCount++;
            loaded = true;
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("GoogleMobileAds: show rewarded video " + AdUnitId);
            if (NextResultFails) NextResultFails = false;
            else if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "coins", Amount = 1 });
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
