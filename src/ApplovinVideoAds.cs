/*
 * Adapts the AppLovin rewarded interstitial to IVideoAds. ShowVideo stores the callback, and
 * WellalorApplovin's completion event later calls it with Finished.
 */
using System;
using UnityEngine.Advertisements;

public class ApplovinVideoAds : IVideoAds
{
    private Action<ShowResult> callback;


    public ApplovinVideoAds()
    {
        WellalorApplovin.OnVideoCompleted += () =>
        {
            callback.CallCallback(ShowResult.Finished);
        };
    }

    public bool CanShowVideo()
    {
        return AppLovin.IsIncentInterstitialReady();
    }

    public void ShowVideo(Action<ShowResult> completed)
    {
        // Only the latest callback is kept, and a video that is never completed never calls it.
        callback = completed;
        AppLovin.ShowRewardedInterstitial();
    }

    public bool CanShowRewarded()
    {
        return CanShowVideo();
    }

    public void ShowRewardedVideo(Action<ShowResult> completed)
    {
        ShowVideo(completed);
    }

    public void ResetCounters()
    {
    }

    public string Name
    {
        get { return "Applovin"; }
    }
}
