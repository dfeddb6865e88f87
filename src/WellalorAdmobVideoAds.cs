/*
 * Receives Google reward video SDK events on a single scene instance and re-raises them as static
 * events, which AdmobVideoAds uses for completion and reloading.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class WellalorAdmobVideoAds : MonoBehaviour
{
    public static WellalorAdmobVideoAds instance;

    public static event Action OnVideoCompleted;
    public static event Action OnVideoClosed;

    private void Awake()
    {
        if (instance != null)
        {
            // A duplicate is destroyed, and the existing instance stays the event target.
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
    }


    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        OnVideoClosed.CallCallback();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        OnVideoCompleted.CallCallback();
    }
}
