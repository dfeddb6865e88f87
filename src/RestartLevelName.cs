using UnityEngine;

public class RestartLevelName : MonoBehaviour {

	// Use this for initialization
	void Start () {

		//for onClick method
		var loadLvl = GetComponent<LoadLevelOnClick>();
		if (loadLvl != null)
		{
			// Restarting reloads the scene that is currently open.
			loadLvl.levelName = Application.loadedLevelName;
		}
	}
}
