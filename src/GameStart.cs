using UnityEngine;

// The first scene's (StartMenu) starter: loads the saved game data, lives across scene loads
// and saves the player when the application quits.
public class GameStart : MonoBehaviour
{
	void Awake()
	{
		if (!DataModel.IsInitialized)
			DataModel.Init();
		DontDestroyOnLoad(gameObject);
	}

	void OnApplicationQuit()
	{
		DataModel.PlayerInfo.MarkAsChanged();
	}
}
