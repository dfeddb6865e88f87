/*
 * Asks the level manager to re-evaluate the player's level, for example when wired to a finish
 * event.
 */
using UnityEngine;

public class CheckLevelUpOnFinish : MonoBehaviour {

	public void Check () 
	{
		LevelManager.Instance.ForceLevelCheck ();
	}
}
