using UnityEngine;

// Game pause: stops scaled time while paused.
public static class PauseManager
{
	static bool paused;

	public static void setPause(bool pause)
	{
		paused = pause;
		Time.timeScale = pause ? 0 : 1;
	}

	// Returns the new state.
	public static bool togglePause()
	{
		setPause(!paused);
		return paused;
	}
}
