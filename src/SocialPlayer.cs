using System;
using UnityEngine;

// The player's account on the platform's social service (Game Center / Play Games).
public static class SocialPlayer
{
	public static bool IsLogined
	{
		get { return Social.localUser.authenticated; }
	}

	public static void Login(Action<bool> callback)
	{
		Social.localUser.Authenticate(success => callback.CallCallback(success));
	}

	public static void OpenAchievements()
	{
		Social.ShowAchievementsUI();
	}

	public static void OpenLeaderboards()
	{
		Social.ShowLeaderboardUI();
	}
}
