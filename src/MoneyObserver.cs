/*
 * Keeps the cash and premium labels in step with the player's gold and premium. It subscribes to
 * the two change events while enabled and sets both labels directly on each enable.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class MoneyObserver : MonoBehaviour {

	public TextMeshProUGUI cashLabel;
	public TextMeshProUGUI premiumLabel;
	public bool useTweening;

	/// <summary>
	/// Labels are set on each enable, since the events fire only on later changes.
	/// </summary>
	void OnEnable ()
	{
		var playerInfo = DataModel.PlayerInfo;
		playerInfo.MoneyChanged += CashMoneyChanged;
		playerInfo.PremiumChanged += PremiumMoneyChanged;

		this.cashLabel.text = playerInfo.Gold.ToString();
		this.premiumLabel.text = playerInfo.Premium.ToString();
	}

	/// <summary>
	/// Gets the new total from the model and uses delta only to rebuild the old value for the
	/// tween's start. For example, delta 20 and premium 50 counts from 30 to 50.
	/// </summary>
	private void PremiumMoneyChanged(int delta)
	{
		if (DataModel.PlayerInfo == null)
		{
			return;
		}
		int newValue = DataModel.PlayerInfo.Premium;
		if (useTweening)
		{
			int start = newValue - delta;
			DOTween.To(()=> start, x=> premiumLabel.text = x.ToString(), newValue, 1).SetDelay(0.3f);
		}
		else
		{
			premiumLabel.text = newValue.ToString();
		}
	}

	/// <summary>
	/// Same pattern for gold. With tweening, the label counts from the old value to the new one
	/// over 1 second after a 0.3 second delay. Without it, the label jumps to the new value.
	/// </summary>
	private void CashMoneyChanged(int delta)
	{
		if (DataModel.PlayerInfo == null)
		{
			return;
		}

		int newValue = DataModel.PlayerInfo.Gold;
		if (useTweening)
		{
			int start = newValue - delta;
			DOTween.To(()=> start, x => cashLabel.text = x.ToString(), newValue, 1).SetDelay(0.3f);
		}
		else
		{
			cashLabel.text = newValue.ToString();
		}
	}

	/// <summary>
	/// Unsubscribes only when the model is initialized and holds a player, so tearing down after
	/// the model is gone does not touch it.
	/// </summary>
	private void OnDisable()
	{
		if (!DataModel.IsInitialized)
		{
			return;
		}
		var pInfo = DataModel.PlayerInfo;
		if (pInfo == null)
		{
			return;
		}
		pInfo.MoneyChanged -= CashMoneyChanged;
		pInfo.PremiumChanged -= PremiumMoneyChanged;
	}
}
