/*
 * Shows the player's stuff storage as a label and a slider, kept in sync through
 * PlayerInfo.StorageValueChanged while enabled.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class StuffStorageObserver : MonoBehaviour
{
	public TextMeshProUGUI valueLabel;
	public Slider slider;
	public Image glow;
	Tweener tw;
	Tweener twImage;

	void OnEnable() {
		DataModel.PlayerInfo.StorageValueChanged += StorageChangedHandler;
		StorageChangedHandler((int)DataModel.PlayerInfo.StuffStorage, false);
	}
	void OnDisable()
	{
		if (!DataModel.IsInitialized) return;
		PlayerInfo playerInfo = DataModel.PlayerInfo;
		if (playerInfo == null)	return;
		playerInfo.StorageValueChanged -= StorageChangedHandler;
	}
    public void StorageChangedHandler(float amount, bool animate = true)
    {
		// Both numbers are truncated and the slider gets the fraction, so 45.7 out of 100 shows
		// "45/100" and 0.457.
		valueLabel.text = (int)amount + "/" + (int)DataModel.PlayerInfo.stuffStorageCapacity;
		if (animate) {
			// Killing earlier tweens lets rapid changes restart the 1 s slide and the 0.7 s glow
			// fade instead of overlapping.
			if (tw != null) tw.Kill(false);
			tw = slider.DOValue(amount / DataModel.PlayerInfo.stuffStorageCapacity, 1f);
			if (twImage != null) twImage.Kill(false);
			glow.color = new Color(1f, 1f, 1f, 1f);
			twImage = glow.DOColor(new Color(1f, 1f, 1f, 0f), .7f);
		} else {
			slider.value = amount / DataModel.PlayerInfo.stuffStorageCapacity;
		}
    }
}
