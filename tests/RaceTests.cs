/*
 * Drives whole races through the scene RaceScene builds and checks the game's rules from outside:
 * how the lobby button, the booster window and restarts set up a race; how pedals, keys and tilt
 * move the car and update the HUD; how traffic makes near misses and combos; how money and points
 * add up with bonuses; and how crashes, scraping and turning around end a run. Most tests call
 * RaceScene.Build, then Go and Drive, and read the live race through RaceScene.Last and the static
 * Race.raceCombos. Each test ends by asserting that the host recorded no exceptions.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WellalorBOSS;
using Xunit;

public class RaceTests : HostTest
{
	/// <summary>
	/// Mission index 3 on the City map; the defaults of 60 s and 2 km are what the first test
	/// expects as the race's timer, distance and number.
	/// </summary>
	static MissionData Mission(float time = 60, float km = 2) => new MissionData { index = 3, raceMap = RaceMap.City, distanceKm = km, timeLeftSec = time };

	// The lobby: its pick manager with the open site (or the free-ride pick), the video manager, a start button.
	static StartRaceButton Lobby(MissionData site, bool video)
	{
		// Without video a WellalorConfig asset with DefaultUnityAds=0 is registered before
		// Register; the booster test passes true and counts videos through
		// Advertisement.ShowCount.
		if (!video) Host.RegisterPrefab("WellalorConfig", new TextAsset("DefaultUnityAds=0"));
		RaceScene.Register();
		// Lobby becomes the loaded level, which the booster test checks is still loaded while its
		// window is open.
		Host.LoadNow("Lobby");
		RaceScene.Add<VideoManager>();
		var manager = RaceScene.Add<UILobbyPickManager>();
		// freeridepick follows whether a site was given; the active pick holds the mission on an
		// inactive object, and picks is empty.
		manager.freeridepick = site == null;
		manager.picks = new UILobbyPick[0];
		var pick = new GameObject("site");
		pick.SetActive(false);
		manager.active = pick.AddComponent<UILobbyPick>();
		manager.active.missionData = site;
		var button = RaceScene.Add<StartRaceButton>();
		button.scene = "Race";
		// One frame lets the new components start before the caller presses the button.
		Host.Frame();
		return button;
	}

	/// <summary>
	/// Sends a collision to the player car with relative velocity 10 forward and one contact at the
	/// car's position; the tests choose the kind of hit by the normal, -forward for a rear-end and
	/// right for a side hit.
	/// </summary>
	static void Hit(GameObject other, Vector3 normal, string message = "OnCollisionEnter")
	{
		var car = RaceScene.Last.Player.gameObject;
		Host.Send(car, message, new Collision(other, Vector3.forward * 10, new ContactPoint { point = car.transform.position, normal = normal }));
	}

	/// <summary>
	/// A bare object whose layer, named like the object, is the only thing set on it.
	/// </summary>
	static GameObject Thing(string layer) { var go = new GameObject(layer); go.layer = LayerMask.NameToLayer(layer); return go; }

	[Fact]
	public void StartRaceFromSiteFreeRideAndRestart()
	{
		var button = Lobby(Mission(), false);
		// The player's gold bonus before start; the race must get 1.5 in its own raceCombos, a
		// separate object from the player's.
		DataModel.PlayerInfo.raceCombos.goldBonus = 1.5f;
		button.StartRace();
		Host.Run(0.1f);
		var race = DataModel.RaceManager.CurrentRace;
		Assert.Equal("Race", Application.loadedLevelName);
		Assert.Same(race, RaceScene.Last.Race);
		// Mission(60, 2) must give a 60 s timer, distance 2, race number 3 from index 3, and the
		// City map.
		Assert.Equal((60f, 2f, 3, RaceMap.City), (race.RaceTimer.time, race.raceDistance, race.raceNum, LevelToLoadProvider.map));
		Assert.Equal(1.5f, Race.raceCombos.goldBonus);
		Assert.NotSame(DataModel.PlayerInfo.raceCombos, Race.raceCombos);

		// Restart from the race: same mission, a new race, the scene loaded again.
		var restart = RaceScene.Add<StartRaceButton>();
		// reload together with restartCurrent loads the scene again and makes a new race for the
		// same mission.
		restart.restartCurrent = restart.reload = true;
		restart.StartRace();
		Host.Run(0.1f);
		Assert.NotSame(race, DataModel.RaceManager.CurrentRace);
		Assert.Equal(3, DataModel.RaceManager.CurrentRace.raceNum);
		Assert.Equal("Race", Application.loadedLevelName);

		// Free ride: no timer, no goal, the desert; the timer panels hide.
		Lobby(null, false).StartRace();
		Host.Run(0.1f);
		race = DataModel.RaceManager.CurrentRace;
		// Free ride gives a null timer, -1 for distance and race number, and the Desert map.
		Assert.Equal((null, -1f, -1, RaceMap.Desert), (race.RaceTimer, race.raceDistance, race.raceNum, LevelToLoadProvider.map));
		Assert.False(RaceScene.Last.Timer.ui.transform.parent.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);

		// No race at all: the timer hides the panel that holds it.
		Restart();
		DataModel.Init();
		var panel = Make<RectTransform>("panel").transform;
		var timer = Make<RaceTimeManager>(null, panel);
		(timer.ui, timer.distance) = (Make<TextMeshProUGUI>(null, panel), Make<TextMeshProUGUI>(null, panel));
		Host.Frame();
		Assert.False(panel.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BoostersFromTheBoosterWindowDoubleTheRaceMoneyAndPoints()
	{
		// The booster window is registered under Windows/Booster before Lobby calls Register, so
		// no bare one replaces it; it holds Money, Scores and Fuel boosters and a start button
		// tied to its combo manager.
		var window = Host.Prefab("Booster");
		window.AddComponent<Window>();
		var combos = window.AddComponent<RaceComboManager>();
		combos.boosters = new[] { BoosterType.Money, BoosterType.Scores, BoosterType.Fuel }.Select(t =>
		{
			var b = RaceScene.Add<SelectBooster>(t.ToString(), window.transform);
			b.type = t;
			b.canShowFreeVideo = true;
			// The private me image is set by reflection; VisualTests shows each booster fading
			// that image before it is selected.
			typeof(SelectBooster).GetField("me", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(b, b.gameObject.AddComponent<Image>());
			return b;
		}).ToArray();
		window.AddComponent<SimpleStartRaceButton>().raceComboManager = combos;
		Host.RegisterPrefab("Windows/Booster", window);
		Lobby(Mission(), true).StartRace();
		Host.Frame();	// the race waits in the booster window
		Assert.Equal(("Lobby", null), (Application.loadedLevelName, DataModel.RaceManager.CurrentRace));
		var boosters = Windows.GetLastWindow().gameObject.GetComponentsInChildren<SelectBooster>();

		boosters[0].OnClick();	// the first click ever is free
		Assert.Equal(0, Advertisement.ShowCount);
		boosters[1].OnClick();	// a watched video selects
		Advertisement.NextResult = ShowResult.Skipped;
		boosters[2].OnClick();	// a skipped one does not
		Assert.Equal(2, Advertisement.ShowCount);
		// Money and Scores are selected and Fuel is not, after two videos.
		Assert.Equal(new[] { true, true, false }, boosters.Select(b => b.State));

		Windows.GetLastWindow().GetComponent<SimpleStartRaceButton>().OnClick();
		Host.Run(0.1f);
		var s = RaceScene.Last;
		// The two selected boosters each give a bonus of 2 on the race's combos, Fuel stays at 1,
		// and the player's own gold bonus stays 1.
		Assert.Equal((2f, 2f, 1f), (Race.raceCombos.goldBonus, Race.raceCombos.pointsBonus, Race.raceCombos.fuelBonus));
		Assert.Equal(1f, DataModel.PlayerInfo.raceCombos.goldBonus);
		s.Go();
		s.Drive(5);
		Assert.True(s.Race.pureGold > 0);
		// Gold is pure gold × 2 from the money booster × (1 + carBonus / 100), compared as ints:
		// 100 pure gold with carBonus 10 would give 220.
		Assert.Equal((int)(s.Race.pureGold * 2 * (1 + s.Race.carBonus / 100f)), (int)s.Race.Gold);
		// PointsWithBonus is Points doubled by the scores booster, compared to three decimals.
		Assert.Equal(s.Race.Points * 2, (float)s.Race.PointsWithBonus, 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PedalsAndKeysDriveAlongTheTrackAndTheHudFollows()
	{
		// A 20 s, 5 km mission, so the timer and distance labels can be predicted.
		var s = RaceScene.Build(Mission(20, 5));
		var touch = new PointerEventData() { pointerId = 1 };
		// A pointer on the gas pedal holds it down, and its graphic turns gray while held.
		s.Gas.OnPointerDown(touch);
		Host.Run(2);
		Assert.Equal(Color.gray, s.Gas.graphics.color);
		Assert.True(s.Player.transform.position.z > 10 && s.Race.Distance > 0);
		Assert.Equal(((int)s.Race.Points).ToString(), s.Scores.scoresLabel.text);
		Assert.Equal(s.Race.Distance.ToString("0.00"), s.Scores.distanceLabel.text);
		// 20 s less the 2 s driven since Go leaves 18, shown as 0:18.
		Assert.Equal("0:18", s.Timer.ui.text);
		// The remaining distance is 5 less the distance driven, formatted with FormatFloat.
		Assert.Equal((5 - (float)s.Race.Distance).FormatFloat(), s.Timer.distance.text);

		Input.PressKey(KeyCode.RightArrow);
		Host.Run(1);
		// One second of right arrow must give steer input above 0.2 and turn the car more than 5
		// degrees.
		Assert.True(s.Car.steerInput > 0.2f && s.Player.transform.eulerAngles.y > 5f);
		Input.PressKey(KeyCode.LeftArrow);
		Host.Run(0.5f);
		// Steering position while both arrows are held; releasing left must move it back toward
		// the right.
		var left = s.Keys.newTranslation;
		Input.ReleaseKey(KeyCode.LeftArrow);	// right still held: steering turns back right
		Host.Run(0.5f);
		Assert.True(s.Keys.newTranslation > left);
		Input.ReleaseKey(KeyCode.RightArrow);
		Host.Run(10);	// back along the track
		// With no keys held the car straightens to within 2 degrees of the track heading and ends
		// at x above 1.
		Assert.InRange(Mathf.DeltaAngle(0, s.Player.transform.eulerAngles.y), -2f, 2f);
		Assert.True(s.Player.transform.position.x > 1f);
		Assert.Equal(Color.red, s.Scores.scoresLabel.color);	// over speed
		Assert.True(s.Race.TimeOnSpeed > 0);
		Assert.Equal(Color.red, s.Timer.ui.color);	// 9 s left
		Assert.True(s.Timer.audioSource.isPlaying);

		s.Gas.OnPointerUp(touch);
		s.Brake.OnPointerDown(touch);
		// Brake down turns the back flares on at once, before any frame runs.
		Assert.True(s.Player.GetComponent<CarVisuals>().backFlares.activeSelf);
		Host.Run(2);
		// After two seconds of braking the score label is back to white from the over-speed red.
		Assert.Equal(Color.white, s.Scores.scoresLabel.color);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TiltSteersWithTheSensitivity()
	{
		// Tilt control and sensitivity 1 are stored in PlayerPrefs before Build, so the scene
		// starts in tilt mode.
		PlayerPrefs.SetInt(Constants.Default.ControllTypeKey, (int)Constants.ControllType.TILT);
		PlayerPrefs.SetFloat("control_sensitivity", 1f);
		var s = RaceScene.Build();
		// Acceleration of -0.5 on x tilts left; in tilt mode the keys control is switched off and
		// the car drifts to negative x.
		Input.SetAcceleration(new Vector3(-0.5f, 0, 0));
		s.Drive(2);
		Assert.False(s.Keys.enabled);
		Assert.InRange(s.Car.steerInput, -1.01f, -0.8f);	// -0.5 × 2
		Assert.True(s.Player.transform.position.x < -0.1f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TrafficSpawnsAheadAndPassingCloseIsANearMiss()
	{
		var s = RaceScene.Build();
		s.Drive(1);
		var oncoming = s.Traffic.carList[0];	// oncoming traffic runs at any speed, forward above 40
		// After one second every traffic car is on the oncoming lane at x=-6.
		Assert.All(s.Traffic.carList, m => Assert.Equal(-6f, m.transform.position.x, 4));
		var z = oncoming.transform.position.z;
		Host.Frame();
		// One frame later the oncoming car has moved to lower z, against the player's direction.
		Assert.True(oncoming.transform.position.z < z);
		// Frames run until the first near miss, up to 3000 frames.
		for (int i = 0; i < 3000 && s.Race.nearMissCombos == 0; i++) Host.Frame();
		// By then there is a forward-lane car, at x above 0, and it is one of the pool's spawned
		// instances.
		var ahead = s.Traffic.carList.First(m => m.transform.position.x > 0);
		Assert.True(s.Pool.IsSpawned(ahead.transform));
		Assert.Equal((1, 2), ((int)s.Race.nearMissCombos, (int)s.Race.NearMissMoney));
		// The near miss adds 6 points, three times its 2 coins, on top of 7 points per distance
		// unit and 12 per second over speed.
		Assert.Equal(6f, s.Race.Points - s.Race.Distance * 7 - s.Race.TimeOnSpeed * 12, 2);
		Assert.Equal("NEARMISS! <#ffffff>x1</color>", s.Effects.NearMissLabels[0].label.text);
		Assert.Equal("+2", s.Effects.CoinsLabels[0].label.text);
		// The combo bar is at full alpha right after the near miss.
		Assert.Equal(1f, s.Combo.canvas.alpha);
		Host.Run(0.3f);
		Assert.Equal(1, (int)s.Race.nearMissCombos);	// once per car
		Assert.Equal(0f, s.Combo.canvas.alpha);	// the bar ran out
		// The combo count has reset, so the next near miss counts as 1 again.
		Assert.Equal(1, ComboManager.getInstance().AddNearMissCombo());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RaceMoneyPointsAndComboColourByLevel()
	{
		// Built without Go, so the race stays idle and only the calls below change its totals.
		var s = RaceScene.Build(null, false);
		var r = s.Race;
		Host.Frame();
		// A gold bonus of 2 and a points bonus of 3 on the race's combos.
		Race.raceCombos.goldBonus = 2;
		Race.raceCombos.pointsBonus = 3;
		r.AddDistance(10);	// 100 coins, 70 points
		r.AddTimeOnLane(2);	// 10 coins, 14 points
		r.AddTimeOnSpeed(1);	// 12 points
		r.RegisterCopKill();	// 250 coins
		// Expected multiplier colour for levels 1 to 8; levels 7 and 8 share one.
		var colours = new[] { "ffffff", "fff77b", "fff000", "ffa63d", "ff8a00", "ff4e00", "ff0000", "ff0000" };
		for (int n = 1; n <= 8; n++)
		{
			Assert.Equal(n, ComboManager.getInstance().AddNearMissCombo());
			s.Effects.NearMiss(n);
			Assert.Equal("NEARMISS! <#" + colours[n - 1] + ">x" + n + "</color>", s.Effects.NearMissLabels[0].label.text);
		}
		Assert.EndsWith(" x8!", s.Combo.label.text);
		// The level 8 near miss pays 2 + 2 × 8 = 18 coins.
		Assert.Equal("+18", s.Effects.CoinsLabels[0].label.text);
		Assert.Equal((86, 8), ((int)r.NearMissMoney, (int)r.maxCombo));	// 2, then 2 + 2 × level
		Assert.Equal(100 + 10 + 86 + 240, (int)r.pureGold);
		Assert.Equal((int)((436 + 250) * 2 * (1 + r.carBonus / 100f)), (int)r.Gold);
		// Points are 70 + 14 + 12 from distance, lane and speed, plus 3 points per near miss coin
		// (86 × 3); PointsWithBonus then applies the points bonus of 3.
		Assert.Equal(70 + 14 + 12 + 86 * 3, r.Points, 3);
		Assert.Equal(r.Points * 3, (float)r.PointsWithBonus, 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CrashesCostHealthScrapingDrainsAndGameOverOpensRevive()
	{
		var s = RaceScene.Build();
		// Three seconds of driving give the car speed before the hits.
		s.Drive(3);
		// A mob made straight from the pool's prefab, not spawned through the pool.
		var mob = Object.Instantiate(s.Pool.prefabs["mob"]).gameObject;
		// A combo is started so the crash can be seen to clear it: combo alpha 0 below.
		ComboManager.getInstance().AddNearMissCombo();
		var fwd = s.Player.transform.forward;
		Hit(mob, -fwd);	// rear-end: 25
		// The mob gets the collision from its side too; it must then be dead, with velocity equal
		// to the player's forward times its own speed.
		Host.Send(mob, "OnCollisionEnter", new Collision(s.Player.gameObject, Vector3.zero));
		Assert.Equal(75f, s.Race.Health);
		Assert.True(s.Gpm.bloodTexture.enabled);
		Assert.Equal(0.75f, s.Scores.healthSlider.value);
		Assert.Equal(0f, s.Combo.canvas.alpha);
		Assert.True(s.Cops.progress.gameObject.activeSelf);
		Assert.False(mob.GetComponent<MobCar>().isAlive);
		Assert.Equal(fwd * mob.GetComponent<MobCar>().m_speed, mob.rigidbody.velocity);
		Host.Run(0.6f);
		Assert.False(s.Gpm.bloodTexture.enabled);
		// 0.6 s after the crash the blood overlay is off and the cop bar fill reads 0.25.
		Assert.Equal(0.25f, s.Cops.progress.fillAmount, 3);
		Hit(mob, Vector3.right);	// side: at least 5
		Assert.Equal(70f, s.Race.Health);
		s.Player.rigidbody.angularVelocity = new Vector3(0, 3, 0);
		Hit(mob, Vector3.right);	// spin 3: 9
		s.Player.rigidbody.angularVelocity = Vector3.zero;
		// 70 less 9 for a spin of 3 gives 61.
		Assert.Equal(61f, s.Race.Health);

		var wall = Thing("RoadBorder");
		// A RoadBorder touch starts scraping, Stay keeps it going and Exit ends it, so health
		// drains only between them.
		Hit(wall, Vector3.right);
		Hit(wall, Vector3.right, "OnCollisionStay");
		Host.Run(1);
		Assert.InRange(s.Race.Health, 57.5f, 58.5f);	// 3 a second above 10 units/s
		Hit(wall, Vector3.right, "OnCollisionExit");
		Host.Run(1);
		// A further second after Exit leaves health where it was.
		Assert.InRange(s.Race.Health, 57.5f, 58.5f);

		while (s.Race.Health > 0) Hit(mob, -fwd);
		// Rear-end hits repeat until health reaches zero, which must kill the race.
		Assert.Equal(RaceState.Killed, s.Race.Status);
		// On death the camera loses its target but keeps moving, and the glass overlay and Revive
		// window appear.
		Assert.Null(s.Cam.target);
		var cam = s.Cam.transform.position;
		Assert.True(s.Gpm.glassTexture.enabled);
		// Window objects are instantiated copies, so "(Clone)" is stripped from the name before
		// comparing.
		Assert.Equal(WindowType.Revive.ToString(), Windows.GetLastWindow().name.Replace("(Clone)", ""));
		Host.Run(0.5f);
		Assert.NotEqual(cam, s.Cam.transform.position);	// the camera drifts on
		// Time slows after death: below 0.5 half a second in, and close to 0 after two seconds.
		Assert.InRange(Time.timeScale, 0.001f, 0.5f);
		Host.Run(1.5f);
		Assert.InRange(Time.timeScale, 0f, 0.001f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TurningAroundEndsTheRunAndTheTutorialHasItsOwnGameOver()
	{
		// The tutorial flag is static and set before Build, so the scene starts in tutorial mode.
		GamePlayManager.tutorialScene = true;
		var s = RaceScene.Build();
		bool tutorial = false;
		s.Gpm.onTutorialGameOver = new UnityEngine.Events.UnityEvent();
		s.Gpm.onTutorialGameOver.AddListener(() => tutorial = true);
		s.Drive(2);
		// Reversing the velocity makes the car drive backwards before it touches a MobLayer
		// object.
		s.Player.rigidbody.velocity = -s.Player.rigidbody.velocity;
		Hit(Thing("MobLayer"), Vector3.right);
		Assert.Equal(RaceState.Killed, s.Race.Status);
		Assert.True(tutorial);
		// In the tutorial the run ends through onTutorialGameOver and no window opens.
		Assert.Null(Windows.GetLastWindow());
		Assert.Empty(Host.Exceptions);
	}
}
