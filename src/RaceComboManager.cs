using UnityEngine;
using UnityEngine.Advertisements;

public class RaceComboManager : MonoBehaviour {
    /// <summary>
    /// Provides link between booster UI (for player selection) and race data
    /// </summary>
    public SelectBooster[] boosters;
    /// <summary>
    /// Subscribed here and removed in OnDestroy, so a destroyed manager leaves no handlers on the
    /// boosters.
    /// </summary>
    public void Start () {
	    foreach (var selectBooster in boosters) {
		    selectBooster.OnClicked += BoosterClicked;
	    }
    }

    void OnDestroy() {
	    foreach (var selectBooster in boosters) {
		    selectBooster.OnClicked -= BoosterClicked;
	    }
    }
    
     /// <summary>
     /// To be called when race start
     /// </summary>
    public void InitBoughtCombos() {
	    foreach (var selectBooster in boosters) {
		    if (!selectBooster.State) continue;
		    {
			    // Multiplies the shared static on every call, so calling this twice for one race
			    // doubles the boosts again.
			    Race.raceCombos.Multiply(selectBooster.type);
		    }
	    }
    }

    private void BoosterClicked(SelectBooster booster) {
	    VideoManager.ShowVideo(result => {
		    // Only a fully watched video turns the booster on.
		    if(result == ShowResult.Finished) {
			    booster.State = true;
		    }
	    });
    }
}
