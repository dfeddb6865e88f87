/*
 * Handlers for a lab pick. Invest moves player gold into the pick's cash; PickUP asks for
 * confirmation, then withdraws stuff and starts a race. The first invest and first pickup per pick
 * name are each reported once, with a PlayerPrefs key marking them as done.
 */
using UnityEngine;
using System.Collections;

public class UILobbyLabButton : MonoBehaviour {
	public UILobbyPick pick;
	public StartRaceButton raceButton;
	static System.Action arn;
	private int investValue = 1000;
	// Use this for initialization
	void Start () {
		// Amount per invest is read from config key ivalue, defaulting to 1000.
		investValue = WellalorConfig.Get<int>("ivalue",1000);
	}
	
	public void Invest() {
		if (DataModel.PlayerInfo.Gold <= 0) {
			return;
		}
		// Capped by gold, investValue and free capacity: gold 700, investValue 1000, capacity 500
		// with cash 200 gives 300.
		int invest = Mathf.Min(DataModel.PlayerInfo.Gold, investValue);
		invest = Mathf.Min(invest, (int)(pick.cashCapacity - pick.cash));
		DataModel.PlayerInfo.Gold -= invest;
		pick.InvestLabCash (invest);
		pick.CalcProcess ();
		if (PlayerPrefs.GetInt("Analytics_Syntez_"+pick.name,0)<=0) {
			WellalorAnalytics.Report("Lobby", new System.Collections.Hashtable{{"First Cook", pick.name}});
			PlayerPrefs.SetInt("Analytics_Syntez_"+pick.name, 10);
		}
		MasterAudio.PlaySoundAndForget ("Money_pickUP");
		UILobbyPickManager manager = InstancePool.Get<UILobbyPickManager> ();
		manager.CalcLongestPush ();
	}

	public void PickUP() {
		if (pick.stuff < 1) {
			pick.stuff = 0;
			return;
		}
		// Rounded stuff capped by car capacity, e.g. 7.6 stuff with capacity 5 gives 5; this
		// amount is fixed when the dialog opens.
		int amount = Mathf.Min (DataModel.Inventory.CurrentCar.capacity, Mathf.RoundToInt( pick.stuff));
		TwoButtonWindow.Show(Localization.Get ("CarStuffOnroadKey"), Localization.Format ("GettingStuffKey",amount.ToString()), "Start!", Localization.Get("CloseKey"),
		() => {
			withdrawStuffFromPick(amount);
			raceButton.StartRace();
		},
		() => {
			WellalorBOSS.Windows.GetLastWindow().Hide(0.1f);
		});
	}

	private void withdrawStuffFromPick(int amount) {
		DataModel.deliveringStuff = amount;
		pick.AddPickStuff (-amount, true);
		if (PlayerPrefs.GetInt("Analytics_PickUp_"+pick.name,0)<=0) {
			WellalorAnalytics.Report("Lobby", new System.Collections.Hashtable{{"First PickUP", pick.name}});
			PlayerPrefs.SetInt("Analytics_PickUp_"+pick.name, 10);
		}
	}
}
