using UnityEngine;

public class QuitLevelName : MonoBehaviour {

	// Use this for initialization
	void Start () {

		//for onClick method
		var loadLvl = GetComponent<LoadLevelOnClick>();

		if (loadLvl != null)
		{
			// Quit goes to the car shop in free play and to the lobby during a mission.
			loadLvl.levelName = StartRaceButton.missionData == null ? "carShop" : "LobbyNew";
		}
	}
}
