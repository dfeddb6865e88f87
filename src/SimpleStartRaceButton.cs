/*
 * Starts the race StartRaceButton prepared, after applying the boosters the player has unlocked.
 */
using UnityEngine;

public class SimpleStartRaceButton : MonoBehaviour {
	public RaceComboManager raceComboManager;
	public void OnClick() {
		if (raceComboManager != null) {
			raceComboManager.InitBoughtCombos();
		}
		DataModel.RaceManager.StartRace(StartRaceButton.preparedRace);
		MasterAudio.PlaySoundAndForget("start_ex");
		Loading.LoadLast();
	}
}
