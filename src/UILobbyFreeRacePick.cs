/*
 * Expands a race tile: opening recentres the camera on it, closes whatever window the pick manager
 * holds as active, grows the border and reveals extra tiles; closing shrinks it back and hides
 * them.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class UILobbyFreeRacePick : MonoBehaviour {

	public MissionData missionData;

	public StartRaceButton startButton;
	public UnityEngine.UI.Image border;
	public bool opened;
	public UnityEngine.UI.Image pickBorder;
	public UnityEngine.UI.Image pickTail;
	public TextMeshProUGUI captionText;

	public GameObject[] AdditionalTiles;

	private float time = 0.45f;
	
	private UILobbyPickManager manager;

	/// <summary>
	/// The camera move runs on every call, but the expansion only while closed, so repeated taps
	/// recentre without replaying it.
	/// </summary>
	public void OnShowData() {
		CameraPlainNavigation navigation = InstancePool.Get<CameraPlainNavigation> ();
		navigation.resetSmoothMove ();
		navigation.SetNewPos (transform.position, time);
		manager = InstancePool.Get<UILobbyPickManager> ();
		if (!opened) {
			opened = true;
			if (manager.active != null) {
				manager.active.OnCloseWindow();
			}
			manager.freeridepick = true;

            DOTween.To(() => border.rectTransform.sizeDelta, x => border.rectTransform.sizeDelta = x, new Vector2(830, 550), time).SetEase(Ease.OutBack);

            MasterAudio.PlaySoundAndForget ("DUMP_VALVE");

			foreach (var tile in AdditionalTiles) {
				tile.SetActive(true);
			}

		}
	}

	/// <summary>
	/// Uses the manager cached by OnShowData. The shrink takes half the open time, 0.225 s.
	/// </summary>
	public void OnCloseWindow() {
		opened = false;
        DOTween.To(() => border.rectTransform.sizeDelta, x => border.rectTransform.sizeDelta = x, new Vector2(190, 190), time*0.5f).SetEase (Ease.InBack);
		foreach (var tile in AdditionalTiles) {
			tile.SetActive(false);
		}
		manager.freeridepick = false;
	}

	// Update is called once per frame
	public void Update () {
	
	}
}
