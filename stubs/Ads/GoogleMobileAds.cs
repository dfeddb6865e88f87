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

        string AdUnitId;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            AdUnitId = adUnitId;
            loaded = true;
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("GoogleMobileAds: show rewarded video " + AdUnitId);
            if (NextResultFails) NextResultFails = false;
            else if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
