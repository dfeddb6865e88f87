/*
 * Holds an item's cost in gold and premium and charges the player for it. canBuyForCash chooses
 * which currency Buy takes.
 */
using System;
using WellalorBOSS;
using UnityEngine.Advertisements;

[Serializable]
public class Price : SerializableClass
{
	public int gold;
	public int premium;
	public bool canBuyForCash = true;

	/// <summary>
	/// Only one currency is ever charged. When canBuyForCash is false, premium is checked and
	/// subtracted; otherwise gold is. Both shortfalls return NotEnoughGold, and the balance is left
	/// unchanged.
	/// </summary>
	public PurchaseResult Buy()
	{
		var playerInfo = DataModel.PlayerInfo;
		if (!canBuyForCash)
		{
			if (!playerInfo.IsEnoughPremium(premium))
			{
				return PurchaseResult.NotEnoughGold;
			}
			playerInfo.Premium -= premium;
			return PurchaseResult.Success;
		}
		else
		{
			if (!playerInfo.IsEnoughGold(gold))
			{
				return PurchaseResult.NotEnoughGold;
			}
			playerInfo.Gold -= gold;
			return PurchaseResult.Success;
		}
	}

	/// <summary>
	/// Wraps Buy and opens the not-enough-money window after a failed purchase.
	/// </summary>
	public PurchaseResult BuyWithWindow()
	{
		var result = Buy();
		if (result == PurchaseResult.NotEnoughGold)
		{
			Windows.Show(WindowType.NotEnoughMoney);
		}
		if (result == PurchaseResult.WrongType)
		{
			Windows.Show(WindowType.Ok);
		}
		return result;
	}

	public bool CanBuy()
	{
		// Looks only at gold, whatever canBuyForCash says. A gold price of zero reports false even
		// though Buy would succeed.
		return gold > 0 && DataModel.PlayerInfo.Gold >= gold;
	}
}
