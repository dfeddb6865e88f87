using UnityEngine;

// Scene changes through the loading screen: the "Loading" scene comes first and its LoadingScreen
// then loads sceneName.
public static class Loading
{
	public const string LoadingSceneName = "Loading";

	// The scene to load next; also the one LoadLast loads again.
	public static string sceneName { get; set; }

	public static void LoadScene(string name)
	{
		sceneName = name;
		Application.LoadLevel(LoadingSceneName);
	}

	public static void LoadLast()
	{
		LoadScene(sceneName);
	}
}

// Component of the loading scene: moves on to the scene Loading was asked for.
public class LoadingScreen : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel(Loading.sceneName);
	}
}
