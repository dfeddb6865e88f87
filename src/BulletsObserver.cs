/*
 * Keeps a label in step with the player's bullet count by subscribing to the BulletsChanged event
 * while the component is enabled.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class BulletsObserver : MonoBehaviour {

	public TextMeshProUGUI countLabel;
	public bool useTweening;

	/// <summary>
	/// Shows the current count on each enable, since the event fires only on later changes.
	/// </summary>
	void OnEnable () {
		PlayerInfo pInfo = DataModel.PlayerInfo;
		pInfo.BulletsChanged += BulletsChanged;
		countLabel.text = pInfo.Bullets.ToString();
	}
	
	/// <summary>
	/// With tweening, the label counts from the old value to the new one over 1 second after a 0.3
	/// second delay. For example, delta 5 and new value 12 counts from 7 to 12.
	/// </summary>
	private void BulletsChanged(int delta)
	{
		if (DataModel.PlayerInfo == null)
		{
			return;
		}

		int newValue = DataModel.PlayerInfo.Bullets;
		if (useTweening)
		{
			int start = newValue - delta;
			DOTween.To(()=> start, x => countLabel.text = x.ToString(), newValue, 1).SetDelay(0.3f);
		}
		else
		{
			countLabel.text = newValue.ToString();
		}
	}

	private void OnDisable()
	{
		// When the data model is not initialized or holds no player, there is no handler to
		// remove, so the method returns early.
		if (!DataModel.IsInitialized)
		{
			return;
		}
		var pInfo = DataModel.PlayerInfo;
		if (pInfo == null)
		{
			return;
		}
		pInfo.BulletsChanged -= BulletsChanged;
	}
}
