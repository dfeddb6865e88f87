/*
 * Shows the current race's countdown and remaining distance each frame. The time label turns red
 * and a sound plays once when nine seconds or fewer remain. With no race or no timer, it hides the
 * parents of both labels. Disabling the component stops the tween.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using TMPro;

public class RaceTimeManager : MonoBehaviour
{
    public TextMeshProUGUI ui;
    public TextMeshProUGUI distance;
    public AudioSource audioSource;

	bool warningShown;

	public void StartTimer() {
        if (DataModel.RaceManager.CurrentRace.RaceTimer == null)
            return;

		// Reset here so each started timer can warn again.
		warningShown = false;
		DataModel.RaceManager.CurrentRace.RaceTimer.StartTimer();
    }

    public void OnDisable() {
        // Any link in this chain may be null here; the timer is killed only when all of them
        // exist.
        if (DataModel.RaceManager == null || DataModel.RaceManager.CurrentRace == null || DataModel.RaceManager.CurrentRace.RaceTimer == null)
            return;

        DataModel.RaceManager.CurrentRace.RaceTimer.KillTimer();
    }

    public void Update() {

        if(DataModel.RaceManager != null && DataModel.RaceManager.CurrentRace != null && DataModel.RaceManager.CurrentRace.RaceTimer != null) {

		    var secondsLeft = DataModel.RaceManager.CurrentRace.RaceTimer.secondsLeft;
			// warningShown latches, so the colour and sound fire once when nine seconds or fewer
			// remain.
			if (secondsLeft <= 9 && !warningShown) {
				warningShown = true;
				ui.color = Color.red;

				audioSource.Play();
			}
	        ui.text = secondsLeft.FormatMinuteTime();

            // Remaining distance is the goal minus the distance covered: a goal of 5 with 3.2
            // covered shows 1.8.
            var dist = DataModel.RaceManager.CurrentRace.raceDistance - (float) DataModel.RaceManager.CurrentRace.Distance;
            distance.text = dist.FormatFloat();
        } else {

            // Hides the parents of both labels, so the surrounding panels disappear in races
            // without a timer.
            ui.gameObject.transform.parent.gameObject.SetActive(false);
            distance.gameObject.transform.parent.gameObject.SetActive(false);
        }
    }
}
