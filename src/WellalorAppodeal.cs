/*
 * Initializes Appodeal for rewarded video with the configured key and turns the finished callback
 * into a static event that AppodealVideoAds relays to its caller.
 */
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

public class WellalorAppodeal : MonoBehaviour, IRewardedVideoAdListener
{
    public static event Action OnVideoCompleted;

    void Start()
    {
        string appKey = Configurator.Instance.PlatformConfiguration.appodealKey;
        Appodeal.disableNetwork("unity_ads");
        Appodeal.disableLocationPermissionCheck();
        // Callbacks are registered before initialize, so events from the first load reach this
        // listener.
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.initialize(appKey, Appodeal.REWARDED_VIDEO);
    }

    public void onRewardedVideoLoaded()
    {
    }

    public void onRewardedVideoFailedToLoad()
    {
    }

    public void onRewardedVideoShown()
    {
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
        OnVideoCompleted.CallCallback();
    }

    public void onRewardedVideoClosed()
    {
    }
}
