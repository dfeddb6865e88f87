// Plain stand-in for the gyro banner ad service (only counts races; shows nothing).
using UnityEngine;

public static class GyroBannerAds
{
    public static int raceCount;

    static GyroBannerAds() { Host.OnReset += () => raceCount = 0; }
}
