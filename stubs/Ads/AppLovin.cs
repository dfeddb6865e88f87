// Stand-in for the AppLovin SDK (plain: no network; a loaded rewarded ad "plays" at once and reports by message to the listener object).
using UnityEngine;

public static class AppLovin
{
    // Host-side: the next rewarded show is rejected (no reward); whether a rewarded ad is loaded.
    public static bool NextResultFails;
    public static bool RewardedReady;
    static string listenerName;

    static AppLovin() { Host.OnReset += () => { NextResultFails = false; RewardedReady = false; listenerName = null; }; }

    public static void InitializeSdk() { }
    public static void SetUnityAdListener(string gameObjectName) { listenerName = gameObjectName; }
    public static void PreloadInterstitial() { Send("LOADEDINTER"); }

    public static void LoadRewardedInterstitial()
    {
        RewardedReady = true;
        Send("LOADEDREWARDED");
    }

    public static bool IsIncentInterstitialReady() { return RewardedReady; }

    public static void ShowRewardedInterstitial()
    {
        if (!RewardedReady) return;
        RewardedReady = false;
        Send("DISPLAYEDREWARDED");
        Send("VIDEOBEGAN");
        Send("VIDEOSTOPPED");
        if (NextResultFails) { NextResultFails = false; Send("REWARDREJECTED"); }
        else Send("REWARDAPPROVEDINFO|1|coins");
        Send("HIDDENREWARDED");
    }

    // The SDK reports events by name to the listener GameObject's onAppLovinEventReceived(string).
    static void Send(string ev)
    {
        GameObject go = listenerName == null ? null : GameObject.Find(listenerName);
        if (go != null) go.SendMessage("onAppLovinEventReceived", ev);
    }
}
