/*
 * Adapts Appodeal's rewarded video to IVideoAds, with both plain and rewarded calls using the
 * rewarded video type. ShowVideo stores the callback, which WellalorAppodeal's finished event then
 * calls with Finished.
 */
using System;
using UnityEngine.Advertisements;

public class AppodealVideoAds : IVideoAds
{
    private Action<ShowResult> callback;


    public AppodealVideoAds()
    {
        WellalorAppodeal.OnVideoCompleted += () =>
        {
            callback.CallCallback(ShowResult.Finished);
        };
    }

    public bool CanShowVideo()
    {
        return AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
    }

    public void ShowVideo(Action<ShowResult> completed)
    {
        // Only the latest callback is kept, and it runs only once the video is finished.
        callback = completed;
        AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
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
        get { return "Appodeal"; }
    }
}
