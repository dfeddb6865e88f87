/*
 * Fades a booster button's image to show whether it is selected. On a click it either selects
 * itself once through a first-time free-video path recorded in PlayerPrefs, or passes itself to
 * OnClicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SelectBooster : MonoBehaviour {

	[SerializeField]
	private Image me;
	[SerializeField]
	private bool isSelected;

	public BoosterType type;

	private const string FREE_VIDEO_KEY = "do_not_show_video";

	public bool canShowFreeVideo;

	public event Action<SelectBooster> OnClicked;

	private void Start () {
		SetState ();
	}

	public void OnClick() {
		// Only the first such click per install takes this path, because the key is written before
		// selecting.
		if (canShowFreeVideo && !PlayerPrefs.HasKey(FREE_VIDEO_KEY)) {
			PlayerPrefs.SetInt (FREE_VIDEO_KEY, 1);
			State = true;
		} else {
			OnClicked.CallCallback (this);
		}
	}

	public bool State {
		get {
			return isSelected;
		}
		set {
			isSelected = value;
			SetState ();
		}
	}

	void SetState() {
		// Selected shows full alpha and unselected shows 0.3, fading over 0.4 seconds regardless
		// of time scale.
		me.CrossFadeAlpha(isSelected ? 1 : 0.3f, 0.4f, true);
	}
}
