/*
 * Gives a tile's buttons their actions. Withdraw moves the tile's cash into the player's gold.
 * Deliver asks for confirmation and then sends stuff from storage on a race: the amount is taken
 * from storage right away and recorded in DataModel.pickDelivery. UILobbyPickManager.Start adds it
 * to the tile later. The first withdraw and the first delivery for each tile are reported to
 * analytics once, tracked by PlayerPrefs flags.
 */
using System;
using System.Linq;
using WellalorBOSS;
using UnityEngine;

public class UILobbyRetailButton : MonoBehaviour
{
    public UILobbyPick pick;
    public StartRaceButton raceButton;
    static System.Action arv;
    /// <summary>
    /// Upper limit on stuff per delivery; Start replaces it from config.
    /// </summary>
    private int investValue = 1000;

    void Start()
    {
        investValue = WellalorConfig.Get("sivalue", 1000);
    }

    public void Withdraw()
    {
        // The cash is truncated to whole gold; a withdrawal that gives 0 stops here, so no sound
        // or analytics event follows.
        int addtGold = (int) pick.WithdrawPickCash();
        if(addtGold<=0)
            return;
        DataModel.PlayerInfo.Gold += addtGold;
        MasterAudio.PlaySoundAndForget("Money_pickUP");

        if (PlayerPrefs.GetInt("Analytics_Withdraw_" + pick.name, 0) <= 0)
        {
            string categoryId = "Lobby";
            System.Collections.Hashtable eventValue = new System.Collections.Hashtable();
            eventValue.Add("First Withdraw", pick.name);
            WellalorAnalytics.Report(categoryId, eventValue);

            PlayerPrefs.SetInt("Analytics_Withdraw_" + pick.name, 10);
        }
    }

    public void Deliver()
    {
        if (DataModel.PlayerInfo.StuffStorage > 0)
        {
            // The amount is the smallest of car capacity, storage, the per-delivery limit and the
            // tile's free room. Example: capacity 30, storage 100, limit 1000 and room 12.5 give
            // 12.5, which is shown and sent as 12.
            var min = Mathf.Min(DataModel.Inventory.CurrentCar.capacity, Mathf.Min(DataModel.PlayerInfo.StuffStorage, investValue));
            min = Mathf.Min(min, pick.stuffCapacity - pick.stuff);
        
            TwoButtonWindow.Show(Localization.Get("CarStuffOnroadKey"), Localization.Format("DeliveringWindowKey",((int)min).ToString()), "Start!", Localization.Get("CloseKey"), () =>
            {
                // Storage is deducted before the race starts, and the stuff reaches the tile
                // through pickDelivery when the lobby runs Start again.
                withdrawStuffFromStorage((int) min);
                raceButton.StartRace();
            }, () =>
            {
                Windows.GetLastWindow().Hide();
            });
        }
    }

    private void withdrawStuffFromStorage(int amount)
    {
        int pickIndex = InstancePool.Get<UILobbyPickManager>().getPickIndex(pick);
        DataModel.pickDelivery = new DataModel.PickDeliveryStuff(pickIndex, amount);

        DataModel.PlayerInfo.StuffStorage -= amount;


        if (PlayerPrefs.GetInt("Analytics_Deliver_" + pick.name, 0) <= 0)
        {
            string categoryId = "Lobby";
            System.Collections.Hashtable eventValue = new System.Collections.Hashtable();
            eventValue.Add("First Deliver", pick.name);
            WellalorAnalytics.Report(categoryId, eventValue);

            PlayerPrefs.SetInt("Analytics_Deliver_" + pick.name, 10);
        }

    }
    
}
