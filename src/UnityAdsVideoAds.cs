/*
 * Serves Unity Ads video through IVideoAds, initializing the SDK with the given app id when the
 * platform supports it. Both show paths count every result, whatever it is. Availability requires
 * the count to stay below the DefaultUnityAds value from WellalorConfig, and ResetCounters sets
 * the count back to zero.
 */
using System;
using UnityEngine.Advertisements;

public class UnityAdsVideoAds : IVideoAds
{
    private readonly string videoZone;
    private readonly string rewardedVideoZone;

    private int videosShowedCount;

    public UnityAdsVideoAds(string appId)
    {
        if (!Advertisement.isSupported)
        {
            // Returning here leaves both zones null and the SDK uninitialized, so the
            // isInitialized checks keep both availability methods false.
            return;
        }

        // Both fields get the same placement id, so plain and rewarded calls use one placement.
        videoZone = "rewardedVideoZone";
        rewardedVideoZone = "rewardedVideoZone";

        Advertisement.debugLevel = Advertisement.DebugLevel.None;
        Advertisement.Initialize(appId);
    }

    public bool CanShowVideo()
    {
        return Advertisement.isInitialized && Advertisement.IsReady(videoZone) &&
               videosShowedCount < WellalorConfig.Get("DefaultUnityAds", 100500);
    }

    public void ShowVideo(Action<ShowResult> callback)
    {
        Advertisement.Show(videoZone, new ShowOptions
        {
            resultCallback = result =>
            {
                videosShowedCount++;
                callback.CallCallback(result);
            }
        });
    }

    public bool CanShowRewarded()
    {
        return Advertisement.isInitialized && Advertisement.IsReady(rewardedVideoZone) &&
               videosShowedCount < WellalorConfig.Get("DefaultUnityAds", 100500);
    }

    public void ShowRewardedVideo(Action<ShowResult> callback)
    {
        Advertisement.Show(rewardedVideoZone, new ShowOptions
        {
            resultCallback = result =>
            {
                videosShowedCount++;
                callback.CallCallback(result);
            }
        });
    }

    public void ResetCounters()
    {
        videosShowedCount = 0;
    }

    public string Name
    {
        get { return "UnityAds"; }
    }
}
