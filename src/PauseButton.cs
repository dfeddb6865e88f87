using UnityEngine;

public class PauseButton : MonoBehaviour {

	public void Do () 
	{
		Race race = DataModel.RaceManager.CurrentRace;
		// Pausing is accepted only for a running or paused race, so Escape and focus loss are
		// ignored in other states.
		if (race.Status != RaceState.Running && race.Status != RaceState.Paused)
		{
			return;
		}

		// PauseManager already toggled, so PauseGame is told not to set it again.
		bool isPaused = PauseManager.togglePause();
		Unpause.PauseGame(isPaused, false);
	}

	/// <summary>
	/// Losing focus pauses a race that is not paused already; it never unpauses.
	/// </summary>
	private void OnApplicationFocus(bool hasFocus)
	{
		if (!hasFocus && DataModel.RaceManager.CurrentRace.Status != RaceState.Paused)
		{
			this.Do();
		}
	}

	private void Update()
	{
		if (!Input.GetKeyUp(KeyCode.Escape))
		{
			return;
		}

		this.Do();
	}
}
