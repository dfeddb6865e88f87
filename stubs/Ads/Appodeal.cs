// Stand-in for the Appodeal ads SDK (plain: no network; initialize makes a rewarded video "loaded", show plays it at once).
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int REWARDED_VIDEO = 128;

        // Host-side: the next show fails (no reward); the initialize call's key.
        public static bool NextResultFails;
        public static string AppKey;
        static int loadedTypes;
        static IRewardedVideoAdListener listener;

        static Appodeal()
        {
            Host.OnReset += () => { NextResultFails = false; AppKey = null; loadedTypes = 0; listener = null; };
        }

        /// <summary>
        /// Both calls do nothing here; in the real SDK they turn off the location permission check
        /// and the named ad network.
        /// </summary>
        public static void disableLocationPermissionCheck() { }
        public static void disableNetwork(string network) { }
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener l) { listener = l; }

        /// <summary>
        /// The types count as loaded at once, and a rewarded video reports onRewardedVideoLoaded
        /// before this returns; the real SDK loads ads over the network and reports later.
        /// </summary>
        public static void initialize(string appKey, int adTypes)
        {
            AppKey = appKey;
            loadedTypes |= adTypes;
            if ((adTypes & REWARDED_VIDEO) != 0 && listener != null) listener.onRewardedVideoLoaded();
        }

        public static bool isLoaded(int adTypes) { return (loadedTypes & adTypes) == adTypes && adTypes != 0; }

        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes)) return false;
            Debug.Log("Appodeal: show " + adTypes);
            if (listener == null) return true;
            if (NextResultFails)
            {
                NextResultFails = false;
                listener.onRewardedVideoFailedToLoad();
                listener.onRewardedVideoClosed();
                return true;
            }
            listener.onRewardedVideoShown();
            listener.onRewardedVideoFinished(1, "reward");
            listener.onRewardedVideoClosed();
            return true;
        }
    }
}
