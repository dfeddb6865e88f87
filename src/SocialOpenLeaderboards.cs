/*
 * Opens the platform's leaderboards screen when clicked.
 */
using UnityEngine;

public class SocialOpenLeaderboards : MonoBehaviour {

	void OnClick()
	{
		SocialPlayer.OpenLeaderboards();
	}
}
