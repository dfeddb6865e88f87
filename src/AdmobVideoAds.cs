/*
 * Serves Google reward-based video ads through IVideoAds, requesting a new ad on creation and
 * again after each close or reward. The scene's WellalorAdmobVideoAds turns the SDK events into
 * static events. A reward invokes the callback last given to ShowVideo with Finished.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

// ReSharper disable ReturnTypeCanBeNotNullable

public class AdmobVideoAds : IVideoAds
{

    private readonly RewardBasedVideoAd rewardBasedVideo;
    private int counter;
    private string adUnitId;
    private Action<ShowResult> callback;

    /// <summary>
    /// Hooks the Google reward video events through the WellalorAdmobVideoAds scene instance, so
    /// that instance must already exist or this constructor throws.
    /// </summary>
    public AdmobVideoAds()
    {
        counter = 0;
        var platformConfiguration = Configurator.Instance.PlatformConfiguration;
        adUnitId = platformConfiguration.admobVideoKey;
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += WellalorAdmobVideoAds.instance.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += WellalorAdmobVideoAds.instance.HandleRewardBasedVideoClosed;
        // A video that is rewarded and then closed requests a new ad twice, once from each event.
        WellalorAdmobVideoAds.OnVideoClosed += LoadRequest;
        WellalorAdmobVideoAds.OnVideoCompleted += () => { callback.CallCallback(ShowResult.Finished); LoadRequest(); };
        LoadRequest();
    }

    public void ShowVideo(Action<ShowResult> completed)
    {
        callback = completed;
        // With no ad loaded nothing is shown, yet the callback passed in has already replaced the
        // stored one.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            counter++;
        }
    }

    public void LoadRequest()
    {
        var request = new AdRequest.Builder().Build();
        // Create a reward-based video ad with the ad unit ID.
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    public bool CanShowVideo()
    {
        // Returns the state from before any new request, so true comes only on a later call once
        // loading has finished.
        bool loaded = rewardBasedVideo.IsLoaded();
        if (!loaded)
        {
            LoadRequest();
        }
        return loaded;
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
        counter = 0;
    }

    public string Name
    {
        get { return "AdmobVideo"; }
    }
}
