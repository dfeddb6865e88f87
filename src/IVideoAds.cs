using System;
using UnityEngine.Advertisements;

// One video ad network, as VideoManager uses it.
public interface IVideoAds
{
	string Name { get; }
	bool CanShowVideo();
	bool CanShowRewarded();
	void ShowVideo(Action<ShowResult> callback);
	void ShowRewardedVideo(Action<ShowResult> callback);
	void ResetCounters();
}
