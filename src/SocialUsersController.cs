/*
 * Turns raw user records into profiles from the Unity social API. LoadUsers pulls an id out of
 * each record and requests those users, and the callback replaces the stored profile list with the
 * results.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

public class SocialUsersController
{
	private List<IUserProfile> userProfiles = new List<IUserProfile>();

	public SocialUsersController()
	{
	}

	public void LoadUsers(IEnumerable<object> data)
	{
		List<string> ids = new List<string>();

		foreach (object d in data)
		{
			// Each entry must be a string-keyed dictionary holding a "profile" dictionary.
			// Otherwise GetId throws on the null result or the missing key.
			string id = GetId(d as Dictionary<string, object>);

			if (!string.IsNullOrEmpty(id))
			{
				ids.Add(id);
			}
		}

		Social.LoadUsers(ids.ToArray(), OnUsersLoaded);
	}

	private void OnUsersLoaded(IEnumerable<IUserProfile> profiles)
	{
		// Each load replaces the earlier list rather than adding to it.
		userProfiles = profiles.ToList();

		Debug.Log(userProfiles.Count);
	}

	private string GetId(Dictionary<string, object> data)
	{

		// Returns the "key" entry as a string, or null when the profile lacks one, and such
		// records are then skipped.
		var pData = data["profile"] as Dictionary<string, object>;

		return pData.ContainsKey("key") ? pData["key"].ToString() : null;

	}
}
