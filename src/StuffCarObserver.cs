/*
 * Shows how full the current car's storage is, as "amount/capacity" text and as a slider fill.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class StuffCarObserver : MonoBehaviour {

	public TextMeshProUGUI valueLabel;
	public Slider slider;

	private Tweener tw;

	void OnEnable()
	{
		// On enable, the display jumps straight to the current delivery amount without animating.
		StorageChangedHandler(DataModel.deliveringStuff, false);
	}

	public void StorageChangedHandler(float amount, bool animate = true)
	{
		// The text drops the fraction, while the slider keeps it. For example, 37.8 with capacity
		// 100 shows "37/100" and a fill of 0.378.
		valueLabel.text = (int)amount + "/" + DataModel.Inventory.CurrentCar.capacity;
		if (animate)
		{
			// Kills any running tween first, so only one animation drives the slider at a time.
			if (tw != null)
				tw.Kill();
			tw = slider.DOValue(amount/DataModel.Inventory.CurrentCar.capacity, 1, false);
		}
		else
		{
			slider.value = amount/DataModel.Inventory.CurrentCar.capacity;
		}
	}
}
