/*
 * Prepares a race for the chosen scene and mission. It starts the race at once, or, when a video
 * can be shown, opens the booster window first. The prepared race and mission data are kept in
 * static fields, so the same race can be started later.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using WellalorBOSS;
using UnityEngine;

/// <summary>
/// Triggers to start a race
/// </summary>
public class StartRaceButton : MonoBehaviour {
	public bool restartCurrent;

    public string scene;
    public bool reload;
    public RaceMap raceMap;

	public static Race preparedRace;
	public static MissionData missionData;

	public static bool freeRide = true;
	void OnClick() {
		StartRace();
	}

	public void StartRace() {
		if (reload) {
			scene = Application.loadedLevelName;
		}
		Loading.sceneName = scene; 
		// Cloned before any race is built, because the Race constructor reads the combos, and
		// boosters then multiply this copy rather than the saved one.
		Race.raceCombos = DataModel.PlayerInfo.raceCombos.Clone();
		if (restartCurrent) {
			// A restart reuses the static missionData left from the previous start.
			preparedRace = DataModel.RaceManager.PrepareRace(missionData);
		} else {
			var lobbyMap = InstancePool.Get<LobbyMap>();
			var lobbyPickManager = InstancePool.Get<UILobbyPickManager>();
			if (lobbyMap != null)
			{
				missionData = lobbyMap.currentPick.missionData;
				preparedRace = DataModel.RaceManager.PrepareRace(missionData);
			}
			else if (lobbyPickManager != null && !lobbyPickManager.freeridepick)
			{
				missionData = lobbyPickManager.active.missionData;
				preparedRace = DataModel.RaceManager.PrepareRace(missionData);

			}
			else {
				// When neither lobby source gives a mission, the race is a free ride on the Desert
				// map with no timer.
				missionData = null;
				LevelToLoadProvider.map = RaceMap.Desert;
				preparedRace = DataModel.RaceManager.PrepareRace();
			}
		}
		if (VideoManager.CanShowVideo())
		{
			Windows.Show(WindowType.Booster);
			// Returns without starting; preparedRace stays set for a later start, such as by
			// SimpleStartRaceButton.
			return;
		}
		DataModel.RaceManager.StartRace(preparedRace);
		Loading.LoadScene(scene);
	}
}
