/*
 * Shows either a locked or an unlocked version of a UI item, depending on whether the player has
 * reached a required level.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LockOnLevel : MonoBehaviour {

	public int neededLevel;
	public string prefsLevelKey;
	public GameObject lockedGameObject;
	public GameObject unlockedGameObject;
	public Button button;
	public TextMeshProUGUI label;

	public bool	Locked { get; private set; }

	// Use this for initialization
	void Start () 
	{
		// A config value under prefsLevelKey overrides the inspector level, which serves as the
		// default.
		neededLevel = WellalorConfig.Get<int>(prefsLevelKey, neededLevel);
		// The item unlocks once the player's level equals the required level. For example, needed
		// 5 at level 5 is unlocked.
		this.Locked = neededLevel > LevelManager.Instance.Level;
		lockedGameObject.SetActive(Locked);
		unlockedGameObject.SetActive(!Locked);
		button.enabled = !Locked;
		label.text = Localization.Format("LevelRequired", neededLevel);
	}
}
