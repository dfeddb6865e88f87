/*
 * Coordinates the lobby business tiles: it tracks the one open window and applies deliveries when
 * the lobby starts. Start credits stuff carried home to storage and bullets, and adds any pending
 * tile delivery to its tile. It then finds the tile with the longest remaining work time and
 * records it for a push reminder.
 */
using System;
using UnityEngine;

public class UILobbyPickManager : InstanceBehaviour
{
    public UILobbyPick[] picks;
    public UILobbyPick active;

    public bool freeridepick = false;
    public UILobbyFreeRacePick freeRacePick;

    private void Start()
    {
        if (DataModel.deliveringStuff > 0)
        {
            DataModel.PlayerInfo.StuffStorage += DataModel.deliveringStuff;
            // Each unit of delivered stuff also gives bullets, at a multiplier from config (2 by
            // default).
            DataModel.PlayerInfo.Bullets += DataModel.deliveringStuff * WellalorConfig.Get("bulletsMul", 2);
            DataModel.deliveringStuff = 0;
        }

        if (DataModel.pickDelivery != null)
        {
            // The delivery records the tile by its index in picks, as returned by getPickIndex.
            picks[DataModel.pickDelivery.pickIndex].AddPickStuff(DataModel.pickDelivery.stuffValue);
            picks[DataModel.pickDelivery.pickIndex].CalcProcess();
            DataModel.pickDelivery = null;
        }

        CalcLongestPush();
    }

    public void CloseCurrentPickWindow()
    {
        if (active != null)
        {
            active.OnCloseWindow();
        }
        
        if (freeRacePick.opened)
        {
            freeRacePick.OnCloseWindow();
        }
    }

    /// <summary>
    /// Chooses the tile with the most remaining seconds; on a tie the earlier tile is kept. If
    /// every tile reports 0, none is chosen and pushNeeded stays false.
    /// </summary>
    public void CalcLongestPush ()
    {
        UILobbyPick longest = null;
        int longestValue = 0;
        foreach (var pick in picks)
        {
            if(pick.workActiveSeconds <= longestValue)
                continue;
            longest = pick;
            longestValue = pick.workActiveSeconds;
        }

        DataModel.pushNeeded = false;
        if (longest==null)
            return;

        DataModel.pushNeeded = true;
        DataModel._lastClose = DateTime.Now.TimeOfDay;
        DataModel.timeToCompleteLatestTask = longest.workActiveSeconds;
        
        DataModel.type = longest.pickType;
    }

    /// <summary>
    /// Returns -1 when the tile is not in picks.
    /// </summary>
    public int getPickIndex (UILobbyPick pick)
    {
        for (int i = 0; i < picks.Length; i++)
        {
            if (picks[i] == pick)
                return i;
        }
        return -1;
    }    
}
