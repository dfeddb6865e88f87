/*
 * Keeps one scene-wide manager that holds ad providers in priority order and answers static
 * queries by asking each provider in turn. Awake applies remote config overrides to the platform
 * keys before Start builds the providers, so UnityAds starts with the overridden id. Show calls go
 * to the first provider that reports ready; when none does, the callback is never called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

using Hashtable = System.Collections.Hashtable;

public class VideoManager : MonoBehaviour
{
    public static VideoManager Instance { get; private set; }

    private string unityAdsKey;
    private string admobAdsKey;
    private string appodealAdsKey;

    private readonly List<IVideoAds> videoAds = new List<IVideoAds>();


	private void Awake()
	{
		if (Instance != null)
		{
			// A second manager destroys itself and skips the config load, keeping the first
			// instance.
			Destroy(gameObject);
			return;
		}
		Instance = this;
		RemoteConfigLoadData();
    }

    private void Start()
    {
        // List order is priority: UnityAds is asked before Appodeal.
        videoAds.Add(new UnityAdsVideoAds(unityAdsKey));
        videoAds.Add(new AppodealVideoAds());
    }


    public static bool CanShowRewardedVideo()
    {
        return Instance.videoAds.Any(ad => ad.CanShowRewarded());
    }

    public static bool CanShowVideo()
    {
        return Instance.videoAds.Any(ad => ad.CanShowVideo());
    }

    public static void ShowRewardedVideo(Action<ShowResult> callback)
    {
        foreach (var videoAd in Instance.videoAds)
        {
            if (!videoAd.CanShowRewarded())
            {
                continue;
            }

            videoAd.ShowRewardedVideo(callback);
            return;
        }
    }

    public static void ShowVideo(Action<ShowResult> callback)
    {
        foreach (var videoAd in Instance.videoAds)
        {
            if (!videoAd.CanShowVideo())
            {
                continue;
            }

            videoAd.ShowVideo(callback);
            var showedArgs = new Hashtable();
            showedArgs.Add("type", videoAd.Name);
            // Only the plain video path reports to analytics, tagged with the provider's Name.
            WellalorAnalytics.Report("Showed video", showedArgs);
            return;
        }
    }

	void RemoteConfigLoadData()
	{
        PlatformConfiguration config = Configurator.Instance.PlatformConfiguration;
        config.unityAdsID = WellalorConfig.Get(WellalorConfig.GetUniqueKey("unity"), config.unityAdsID);
        config.appodealKey = WellalorConfig.Get(WellalorConfig.GetUniqueKey("appodeal"), config.appodealKey);
        config.admobVideoKey = WellalorConfig.Get(WellalorConfig.GetUniqueKey("admobVideo"), config.admobVideoKey);
        unityAdsKey = config.unityAdsID;
    }

    private void OnApplicationQuit()
    {
        foreach (var ad in videoAds)
        {
            ad.ResetCounters();
        }
    }
}
