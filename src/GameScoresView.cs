/*
 * Mirrors the current race's points, distance and health on the HUD. It subscribes to the race's
 * change events only when a race exists and fills every widget once at start. Each points or
 * distance change also reports its delta to analytics, so the start-up calls report 0.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;

public class GameScoresView : MonoBehaviour {

	public static GameScoresView instance;
	
	public TMPro.TextMeshProUGUI scoresLabel;
	public TMPro.TextMeshProUGUI distanceLabel;
	public Slider healthSlider;

	void Start()
	{
		Race race = DataModel.RaceManager.CurrentRace;
	    if (race == null) return;
		// instance stays unset when there is no race; GamePlayManager.SetDistance reads it.
		instance = this;
		
		race.HealthChangedEvent += RaceOnHealthChangedEvent;
		race.DistanceChangedEvent += RaceOnDistanceChangedEvent;
		race.PointsChangedEvent += RaceOnPointsChangedEvent;

		RaceOnPointsChangedEvent(race, 0f);
		RaceOnDistanceChangedEvent(race, 0f);
		RaceOnHealthChangedEvent(race);
	}

	void OnDestroy()
	{
		if (DataModel.RaceManager == null) return;
		Race race = DataModel.RaceManager.CurrentRace;
	    if (race == null) return;
		race.HealthChangedEvent -= RaceOnHealthChangedEvent;
		race.DistanceChangedEvent -= RaceOnDistanceChangedEvent;
		race.PointsChangedEvent -= RaceOnPointsChangedEvent;
	}

	void RaceOnPointsChangedEvent(Race race, float delta)
	{
       int points = (int)race.Points;
	    GameAnalyticsEvents.ReportScore(delta);
		scoresLabel.text = points + "";
	}

	void RaceOnDistanceChangedEvent(Race race, float delta)
	{
        GameAnalyticsEvents.ReportDistance(delta);

        // Trim drops the leading spaces left before unused digit placeholders, so 1234.5 shows as
        // "1 234.50".
        distanceLabel.text = race.Distance.ToString("# ### ### ##0.00").Trim();
	}
	
	void RaceOnHealthChangedEvent(Race race)
	{
		healthSlider.value = GameSystem.mapRange(0f, race.StartingHealth, 0, 1f, race.Health);
	}
}
