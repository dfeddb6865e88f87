using System;
using System.Collections;
using UnityEngine;

// MonoBehaviour with small helpers shared by the game's components.
public class MonoBehaviourExt : MonoBehaviour
{
	// Calls action after delay seconds of scaled time (through a coroutine of this component).
	public void WaitAndCall(float delay, Action action)
	{
		StartCoroutine(WaitAndCallRoutine(delay, action));
	}

	IEnumerator WaitAndCallRoutine(float delay, Action action)
	{
		yield return new WaitForSeconds(delay);
		action.CallCallback();
	}
}
