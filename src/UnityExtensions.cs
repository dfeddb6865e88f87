using UnityEngine;

// Engine values the game reads in one place.
public static class UnityExtensions
{
	public static RuntimePlatform platform
	{
		get { return Application.platform; }
	}
}
