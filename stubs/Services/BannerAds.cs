// Plain stand-in for the banner ad service (records that a banner would show; no ads).
using UnityEngine;

public static class BannerAds
{
    // Host-side: a banner was asked for.
    public static bool Shown;

    static BannerAds() { Host.OnReset += () => Shown = false; }

    public static void ShowBannerWithChecks()
    {
        Shown = true;
        Debug.Log("BannerAds: show banner");
    }
}
