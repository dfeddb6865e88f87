/*
 * Owns the current Race and the saved best results. StartRace installs a race after closing any
 * unfinished one through AbortRace. AbortRace finishes the race, reports its final distance and
 * points, updates the best stats and credits its gold to the player. PrepareRace builds a race
 * from the current car and optional mission data without installing it, so it can be started
 * later. Setting CurrentRace raises RaceChanged.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RaceManager : SaveableClass {
    private Race current;

    public Race CurrentRace {
        get { return current; }
        private set {
            current = value;
            if (RaceChanged != null) RaceChanged(this, current);
        }
    }

    public event Action<RaceManager, Race> RaceChanged;
    public List<BestStats> bestStats;

    /// <summary>
    /// Adds one BestStats per RaceMap name, so the list length follows the enum.
    /// </summary>
    public RaceManager() {
        //create array size equal of our RaceMaps values
        var length = Enum.GetNames(typeof(RaceMap)).Length;
        bestStats = new List<BestStats>();
        for (var q = 0; q < length; q++)
            bestStats.Add(new BestStats());
    }

    public Race StartRace(float timer = -1, float distance = -1, int num = -1) {
        if (CurrentRace != null && CurrentRace.Status != RaceState.Finished) {
            AbortRace();
        }
      // The timer, goal distance and number are attached only when a positive timer is passed.
      CurrentRace = new Race(DataModel.Inventory.CurrentCar);
		UserActionsManager.Instance.Reset ();
        if (timer > 0) {
            CurrentRace.RaceTimer = new RaceTime(timer);
            CurrentRace.raceDistance = distance;
            CurrentRace.raceNum = num;

        }
        return CurrentRace;
    }

    public Race PrepareRace() {
        return new Race(DataModel.Inventory.CurrentCar);
    }
    public Race PrepareRace(MissionData missionData) {
        var race = PrepareRace();

        if (missionData == null) {
            return race;
        }

        var timer = missionData.timeLeftSec;
        var distance = missionData.distanceKm;
        var num = missionData.index;

        race.RaceTimer = new RaceTime(timer);
        race.raceDistance = distance;
        race.raceNum = num;
        // Sets the map to load and reports the level start, even though this race is not yet
        // current.
        LevelToLoadProvider.map = missionData.raceMap;
        GameAnalyticsEvents.StartLevel(missionData);
        return race;
        
    }

    public Race StartRace(Race newRace) {
        if (CurrentRace != null && CurrentRace.Status != RaceState.Finished) {
            AbortRace();
        }
        CurrentRace = newRace;
        UserActionsManager.Instance.Reset();
        var key = "Players Data";
        var data = new Hashtable();

        data.Add("control","" + Constants.Default.controllType);
        data.Add("camera","" + Constants.Default.GameCameraSettings);
        WellalorAnalytics.Report (key, data);
        return CurrentRace;
    }

    /// <summary>
    /// Sets the race to Aborted rather than Finished, so the next StartRace still runs AbortRace on
    /// it, which records its stats and credits its gold.
    /// </summary>
    public void ExitRace() {
        if (CurrentRace == null) {
            throw new Exception("Race is not created");
        }
        CurrentRace.Abort();
    }

    public Race AbortRace() {
        if (CurrentRace == null) {
            throw new Exception("Race is not created");
        }
        // A race that is already finished returns early, so its gold is not credited twice.
        if (CurrentRace.Status == RaceState.Finished) {
            return CurrentRace;
        }
        CurrentRace.Finish();
        GameAnalyticsEvents.ReportFinalDistance((int) CurrentRace.Distance);
        GameAnalyticsEvents.ReportFinalPoints((int)CurrentRace.PointsWithBonus);

        
        var resultStat = BestResultForMap(CurrentRace.Id);
        
        if (resultStat.UpdateStats(CurrentRace)) {
            MarkAsChanged();
        }
        var playerInfo = DataModel.PlayerInfo;
        // Credits the bonus-scaled Gold through PlayerInfo, which saves it and raises
        // MoneyChanged.
        playerInfo.Gold += CurrentRace.Gold;
        
        return CurrentRace;
    }

    public void PauseRace(bool pause) {
        CurrentRace.Pause(pause);
    }

    public override string keyToSave { get { return "raceManager"; } }

    public BestStats BestResultForMap(string map) {
        // Returns the first entry whatever map name is passed.
        return bestStats[0];
    }

    public static string MapForResult(int map) {
        return MapForResult((RaceMap)map);
    }

    public static string MapForResult(RaceMap map) {
        // Returns the same scene name for any map.
        return"City_DAY";
    }
}
