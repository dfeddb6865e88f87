/*
 * Clears the current delivery state, then hands control to the revive manager to hide its window
 * and show the finish window.
 */
using UnityEngine;
using WellalorBOSS;

public class FinishGameButton : MonoBehaviour 
{
	public void OnClick () {

		DataModel.deliveringStuff = 0;

		if (DataModel.pickDelivery != null)
			DataModel.pickDelivery = null;

		ReviveManager.Instance.HideAndShowFinishWindow();
	}
}
