/*
 * Starts a tutorial through the TutorialMasterScript and TutorialMasterEventsSystem on this
 * GameObject. The first run swaps the real picks for a fake one. The automatic start from Start
 * happens only once per install, guarded by a PlayerPrefs key that StartTutorial writes.
 */
using UnityEngine;

public class StartLobbyTutorial : MonoBehaviour {

	public GameObject fakePick;
	public GameObject[] picksToDisable;
	public bool OnStart;

	string tutorialStarted = "tutorialStartedOnce";

	void Start() {
		if (OnStart) {
			if (PlayerPrefs.HasKey(tutorialStarted)) return;
			StartTutorial ();
		}
	}

	public void StartTutorial () {
		fakePick.SetActive(true);

		foreach (var go in picksToDisable) {
			go.SetActive(false);
		}

		// Only the presence of this key is checked here, not its value.
		PlayerPrefs.SetInt(tutorialStarted, 10);

		HardCodeLab.TutorialMaster.tutorial.Start (gameObject.GetComponent<TutorialMasterScript> (), gameObject.GetComponent<TutorialMasterEventsSystem> (), 0, false);
	}

	public void StartTutorial(int tutorID)
	{
		HardCodeLab.TutorialMaster.tutorial.Start (gameObject.GetComponent<TutorialMasterScript> (), gameObject.GetComponent<TutorialMasterEventsSystem> (), tutorID, false);
	}

	public void ContinueTutorial() {
		// Makes the same call as StartTutorial at index 0, but passes true as the final argument.
		HardCodeLab.TutorialMaster.tutorial.Start (gameObject.GetComponent<TutorialMasterScript> (), gameObject.GetComponent<TutorialMasterEventsSystem> (), 0, true);
	}
}
