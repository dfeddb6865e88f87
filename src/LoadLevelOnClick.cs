/*
 * Loads a named scene on click, either at once or after a delay, and either through the loading
 * screen or directly.
 */
using UnityEngine;
using System;
using TMPro;

[AddComponentMenu("NGUI/Examples/Load Level On Click")]

public class LoadLevelOnClick : MonoBehaviourExt
{
	public string levelName;
	public float delay;
	public bool useLoadingScreen;

	public void OnClick ()
	{
		// An empty name logs an error and loads nothing.
		if (string.IsNullOrEmpty(levelName))
		{
			Debug.LogError("Scene name is empty");
			return;
		}

		if (delay > 0)
		{
			WaitAndCall(delay, Load);
		}
		else
		{
			Load();
		}
	}

	void Load()
	{
		// Returning to the shop or lobby moves the first playlist on to its next song when the
		// current clip's name contains "gameplay", ignoring case.
		if(levelName == "carShop" || levelName == "LobbyNew"){
			if (PlaylistController.Instances [0].CurrentPlaylistClip.name.ToLower ().Contains ("gameplay")) {
				PlaylistController.Instances [0].PlayNextSong();
			}
		}

		if (useLoadingScreen)
		{
			Loading.LoadScene(levelName);
		}
		else
		{
			Application.LoadLevel(levelName);
		}
	}
}
