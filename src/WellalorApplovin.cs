using System;
using UnityEngine;

public class WellalorApplovin : MonoBehaviour
{
    public static event Action OnVideoCompleted;

    /// <summary>
    /// The listener is registered by GameObject name, so events come back through a message to
    /// onAppLovinEventReceived; renaming this object cuts them off.
    /// </summary>
    private void Awake()
    {
        // Initialize the SDK
        AppLovin.InitializeSdk();
        // Set callback to listen for any events
        AppLovin.SetUnityAdListener(gameObject.name);
        // preload an interstitial
        AppLovin.PreloadInterstitial();
        AppLovin.LoadRewardedInterstitial();
    }

    /// <summary>
    /// Contains matching is used, so the order of checks decides which branch handles an event name
    /// that includes another as a substring.
    /// </summary>
    private void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("DISPLAYEDINTER"))
        {
        }
        else if (ev.Contains("HIDDENINTER"))
        {
            // An interstitial ad was hidden. Preload the next ad
            AppLovin.PreloadInterstitial();
        }
        else if (ev.Contains("LOADEDINTER"))
        {
        }
        else if (ev.Equals("LOADINTERFAILED"))
        {
        }

        // rewarded
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            // user watched the rewarded video
            OnVideoCompleted.CallCallback();
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            Debug.Log("Loaded reward interstitial");
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            // A rewarded ad was closed. Preload the next ad.
            AppLovin.LoadRewardedInterstitial();
        }
    }
}
