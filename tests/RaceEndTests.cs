/*
 * Plays race endings through a built race scene: revives paid with gold or a video, the revive
 * countdown, the rising revive price, cop pursuit with the gunner, a mission time-out, a mission
 * distance pass, giving up, and pause. Scene seeds a saved player and initialises the data model.
 * It then registers the window prefabs the race can open, builds the scene, adds the video manager
 * and runs one frame. Tests act through s.Gpm, s.Race and clicks, and read results from Gold, the
 * top window and the finish window's labels. Finish reads the manager from whichever window is on
 * top, so it is only valid while the finish window is there.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.UI;
using WellalorBOSS;
using Xunit;

public class RaceEndTests : HostTest
{
	static int Gold => DataModel.PlayerInfo.Gold;
	/// <summary>
	/// By default the mission has a 60 s limit, a 50 km target and a 300 prize; tests shorten the
	/// time or the distance to force a time-out or a pass.
	/// </summary>
	static MissionData Mission(float time = 60, float km = 50) => new MissionData { index = 4, raceMap = RaceMap.City, distanceKm = km, timeLeftSec = time, Prize = 300 };
	static Window Top => Windows.GetLastWindow();
	/// <summary>
	/// Returns null when no window is open, so Name(Top) can be compared with null for an empty
	/// stack.
	/// </summary>
	static string Name(Window w) => w == null ? null : w.name.Replace("(Clone)", "");
	static T Child<T>(GameObject p, string name = null) where T : Component => RaceScene.Add<T>(name, p.transform);

	// The race scene (a mission: its start button's data) with the windows the scene's prefabs hold: revive (a gold and a video
	// countdown button, the give-up button), finish (its bar ends in the level check), pause,
	// not enough money; the video manager.
	static RaceScene Scene(MissionData mission = null, int gold = 5000, int bullets = 100)
	{
		// Player data is seeded before DataModel.Init so the race reads these gold and bullet
		// figures.
		StartTests.SavedPlayer(gold, 0, bullets);
		DataModel.Init();
		var revive = WindowPrefab(WindowType.Revive);
		// The gold button comes first and the video button second, which is why tests use index
		// [0] for gold and [1] for video.
		foreach (var reason in new[] { ReviveReason.Gold, ReviveReason.Video })
		{
			var b = Child<reviveButtonTime>(revive, reason.ToString());
			(b.reason, b.slider, b.onComplete) = (reason, b.gameObject.AddComponent<Image>(), new UnityEvent());
		}
		Child<FinishGameButton>(revive);
		var finish = WindowPrefab(WindowType.FinishGame);
		var f = finish.AddComponent<FinishWindowManager>();
		// Every public TextMeshProUGUI or GameObject field of the finish manager gets a child of
		// the same name, so label checks can read any of them.
		foreach (var field in typeof(FinishWindowManager).GetFields())
		{
			var t = field.FieldType;
			if (t == typeof(TextMeshProUGUI)) field.SetValue(f, Child<TextMeshProUGUI>(finish, field.Name));
			if (t == typeof(GameObject)) field.SetValue(f, Child<Transform>(finish, field.Name).gameObject);
		}
		f.fakeSlider = Child<Slider>(finish);
		f.onProgressBarFinish = new UnityEvent();
		// The end of the bar runs the level-up check, which the distance-pass test waits for.
		f.onProgressBarFinish.AddListener(finish.AddComponent<CheckLevelUpOnFinish>().Check);
		f.startConditionalTutorial = Child<StartConditionalTutorial>(finish);
		f.startConditionalTutorial.steps = new List<GameObject> { Child<Transform>(finish, "step1").gameObject };
		WindowPrefab(WindowType.PauseGame).AddComponent<Unpause>();
		WindowPrefab(WindowType.NotEnoughMoney);
		var s = RaceScene.Build(mission);
		RaceScene.Add<VideoManager>();
		Host.Frame();
		return s;
	}

	static FinishWindowManager Finish => Top.GetComponent<FinishWindowManager>();

	[Fact]
	public void RevivesForGoldAndVideoPutTheCarBackAndTheCountdownEndsTheRun()
	{
		var s = Scene();
		s.Drive(2);
		var at = s.Player.transform.position;
		s.Gpm.GameOver();
		Host.Run(2);	// slow motion has stopped time
		Assert.InRange(Time.timeScale, 0f, 0.001f);
		// Moving and turning the car checks that a revive puts it back at its pre-crash position,
		// facing the next tile's end point.
		s.Player.transform.position += new Vector3(4, 3, 2);
		s.Player.transform.rotation = Quaternion.Euler(0, 120, 0);
		var buttons = Top.gameObject.GetComponentsInChildren<reviveButtonTime>();
		Host.Run(1);
		// The first gold revive costs 500, taking 5000 to 4500, and refills fuel and health.
		Click(buttons[0]);
		Assert.Equal(4500, Gold);
		Assert.Equal((s.Race.StartingFuel, s.Race.StartingHealth, RaceState.Playing), (s.Race.Fuel, s.Race.Health, s.Race.Status));
		Assert.Equal(at, s.Player.transform.position);
		var next = InstancePool.Get<RoadTileLoader>().nextTile.endPoint.position;
		Assert.True(Vector3.Dot(s.Player.transform.forward, (next - at).normalized) > 0.999f);
		// The body's layer is switched to IgnoreMobsTemporary on revive and returns to PlayerBody
		// between 4.8 and 5.3 s later.
		var body = s.Player.GetComponent<CarVisuals>().ignoredColliders[0].gameObject;
		Assert.Equal(LayerMask.NameToLayer("IgnoreMobsTemporary"), body.layer);
		Assert.Null(Top);
		Assert.Same(s.Player.transform, s.Cam.target);
		Assert.True(s.Player.isActive);
		var fill = buttons[0].slider.fillAmount;
		Host.Run(4.8f);
		Assert.InRange(Time.timeScale, 0.99f, 1f);	// eased back
		Assert.Equal(fill, buttons[0].slider.fillAmount);	// the countdown stopped
		Assert.Equal(LayerMask.NameToLayer("IgnoreMobsTemporary"), body.layer);
		Host.Run(0.5f);
		Assert.Equal(LayerMask.NameToLayer("PlayerBody"), body.layer);

		// The video button revives without spending gold: one ad is shown and gold stays at 4500.
		s.Gpm.GameOver();
		Click(Top.gameObject.GetComponentsInChildren<reviveButtonTime>()[1]);
		Assert.Equal((1, 4500, RaceState.Playing), (Advertisement.ShowCount, Gold, s.Race.Status));
		Assert.Null(Top);

		// On the third crash, left alone, the gold button's 30 s countdown fires onComplete
		// between 29.9 and 30.1 s, clears deliveringStuff and hides the button.
		s.Gpm.GameOver();
		DataModel.deliveringStuff = 20;
		var timer = Top.gameObject.GetComponentsInChildren<reviveButtonTime>()[0];
		var done = false;
		timer.onComplete.AddListener(() => done = true);
		Host.Run(29.9f);
		Assert.False(done);
		Host.Run(0.2f);
		Assert.True(done);
		Assert.Equal(0, DataModel.deliveringStuff);
		Assert.False(timer.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RevivesCost500Then1000Then1500ThreeARaceAndNoGoldResumesTheCountdown()
	{
		// With 1400 gold, the first revive costs 500 and leaves 900. The second costs 1000, so it
		// fails, opens NotEnoughMoney and leaves the race Killed.
		var s = Scene(gold: 1400);
		s.Drive(1);
		reviveButtonTime[] Crash() { s.Gpm.GameOver(); return Top.gameObject.GetComponentsInChildren<reviveButtonTime>(); }
		Click(Crash()[0]);
		Assert.Equal((900, RaceState.Playing), (Gold, s.Race.Status));
		var buttons = Crash();
		Click(buttons[0]);	// 1000 > 900
		Assert.Equal((900, RaceState.Killed, "NotEnoughMoney"), (Gold, s.Race.Status, Name(Top)));
		Advertisement.NextResult = ShowResult.Skipped;
		Click(buttons[1]);	// a skipped video: no revive either
		Assert.Equal(RaceState.Killed, s.Race.Status);
		Advertisement.NextResult = ShowResult.Finished;
		var fill = buttons[0].slider.fillAmount;
		Host.Run(1);
		Assert.True(buttons[0].slider.fillAmount < fill - 0.03f);	// the countdown goes on
		// 900 plus 1600 is 2500, so the 1000 revive succeeds and leaves 1500; the third revive
		// costs exactly 1500 and leaves 0.
		DataModel.PlayerInfo.Gold += 1600;
		Click(buttons[0]);
		Assert.Equal((1500, RaceState.Playing), (Gold, s.Race.Status));
		Click(Crash()[0]);
		Assert.Equal((0, RaceState.Playing), (Gold, s.Race.Status));
		buttons = Crash();
		Click(buttons[1]);	// all three used, a watched video too
		Click(buttons[0]);
		// Once three revives are used, neither button revives and health stays at 0.
		Assert.Equal((0, RaceState.Killed, 0f), (Gold, s.Race.Status, s.Race.Health));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HitsCallACopThatTheGunnerShootsDownAndWithoutBulletsPutsAway()
	{
		// Shots deal 1 to 2 damage against the cop's 100 health, so the kill takes between 50 and
		// 100 shots, as asserted below.
		Host.RegisterPrefab("WellalorConfig", new TextAsset("ak_damage_min=1\nak_damage_max=2"));
		var s = Scene(bullets: 150);
		// The cop prefab is assembled with control, AI, a collider, visuals and effects, and its
		// explosion starts switched off.
		var cop = Host.Prefab("cop");
		cop.AddComponent<Rigidbody>();
		var pc = cop.AddComponent<PlayerControl>();
		(pc.control, pc.pursuitAi, pc.lookAtPoint) = (cop.AddComponent<CarControl>(), true, Child<Transform>(cop, "lookAt"));
		var ai = cop.AddComponent<CopBotAi>();
		(ai.plCtrtl, ai.control, ai.mCollider, ai.mainBody) = (pc, pc.control, cop.AddComponent<Collider>(), Child<MeshRenderer>(cop));
		(ai.lightsFX, ai.explosionFX) = (Child<Transform>(cop, "lights").gameObject, Child<Transform>(cop, "explosion").gameObject);
		ai.explosionFX.SetActive(false);
		s.Traffic.copPrefab = ai;
		var g = Child<GunnerLogic>(s.Player.gameObject, "gunner");
		(g.animator, g.shootLight, g.muzzleMat) = (g.gameObject.AddComponent<Animator>(), g.gameObject.AddComponent<Light>(), new Renderer[0]);
		g.gameObject.SetActive(false);
		s.Player.gunner = g;
		s.Cops.full.gameObject.SetActive(false);	// as the scene holds the meter
		s.Drive(2);
		var mob = Object.Instantiate(s.Pool.prefabs["mob"]).gameObject;
		// Four mob collisions call a cop. It spawns 15 units behind the player, matches the
		// player's velocity and gets one more peak motor performance than the player's car.
		CopBotAi Hits()
		{
			for (int i = 0; i < 4; i++)
				Host.Send(s.Player.gameObject, "OnCollisionEnter", new Collision(mob, Vector3.forward, new ContactPoint { normal = Vector3.right }));
			return Object.FindObjectOfType<CopBotAi>();
		}
		var p = s.Player.transform.position;
		var c = Hits();
		Assert.Equal(p - Vector3.forward * 15, c.transform.position);
		Assert.Equal(s.Player.rigidbody.velocity, c.rigidbody.velocity);
		Assert.Equal(s.Car.motorPerformancePeak + 1, c.plCtrtl.control.motorPerformancePeak);
		Assert.True(g.gameObject.activeSelf && g.animator.Triggers.Contains("extract") && s.Cops.full.gameObject.activeSelf);
		// The gunner starts firing between 1.9 and 2.1 s after the cop appears.
		Host.Run(1.9f);
		Assert.False(g.animator.GetBool("Fire"));
		Host.Run(0.2f);
		Assert.True(g.animator.GetBool("Fire"));
		// the animation calls ShootOnce while firing
		void Shoot(System.Func<bool> until) { for (int i = 0; i < 2000 && !until(); i++) { if (g.animator.GetBool("Fire")) g.ShootOnce(); Host.Frame(0.05f); } }
		// Each shot plays shoot1 and spends one bullet, so bullets drop from 150 by exactly the
		// shot count.
		Shoot(() => c.Health <= 0);
		var shots = MasterAudio.Played.Count(n => n == "shoot1");
		Assert.InRange(shots, 50, 100);
		Assert.Equal(150 - shots, (int)DataModel.PlayerInfo.Bullets);
		Assert.True(g.animator.GetBool("Reload"));
		c.AddDamage(3);	// a hit on the wreck
		// One kill is counted, with lights off and explosion on. The wreck is destroyed between
		// 1.9 and 2.1 s later, the meter switches to empty and the gunner puts the gun away.
		Assert.Equal((1, false, true), ((int)s.Race.copKills, c.lightsFX.activeSelf, c.explosionFX.activeSelf));
		Host.Run(1.9f);
		Assert.True(c != null && s.Cops.full.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.True(c == null && s.Cops.empty.gameObject.activeSelf && !s.Cops.full.gameObject.activeSelf);
		Assert.Contains("dextract", g.animator.Triggers);

		// Without bullets, the gunner clicks empty five times before putting the gun away, and the
		// cop keeps its full 100 health.
		DataModel.PlayerInfo.Bullets = 0;
		g.animator.Triggers.Clear();
		c = Hits();
		Assert.NotNull(c);
		Host.Run(2.1f);
		Shoot(() => g.animator.Triggers.Contains("dextract"));
		Assert.Equal(5, MasterAudio.Played.Count(n => n == "emptyclick"));
		Assert.Equal(100f, c.Health);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MissionTimeOutSettlesTheRaceAndTheFinishWindowCountsTheCashThenDoublesIt()
	{
		// A 3 s limit with 3.2 s of driving ends the race by time-out.
		var s = Scene(Mission(3));
		DataModel.deliveringStuff = 20;
		s.Drive(3.2f);
		var race = s.Race;
		int gold = race.Gold;
		Assert.True(gold > 0);
		// The time-out settles at once: the race gold is paid, deliveringStuff is cleared and the
		// distance is stored as the best.
		Assert.Equal((RaceState.Finished, 5000 + gold, 0), (race.Status, Gold, DataModel.deliveringStuff));
		Assert.Equal((float)race.Distance, DataModel.RaceManager.bestStats[0].distance);
		var f = Finish;
		// A time-out is shown as "Crashed!" with restart offered rather than the passed view.
		Assert.Equal(("Crashed!", true, false), (f.caption.text, f.restartGO.activeSelf, f.passedGO.activeSelf));
		Host.Run(4.1f);
		Assert.Equal(gold.ToString(), f.finalCashValue.text);
		Assert.Equal((true, 1), (f.cashX2Button.activeSelf, LevelManager.Instance.Level));	// tasks not done: no level up
		// A skipped video pays nothing. A finished one pays the race gold again and hides the
		// button, and the shown total counts up to double within 1.1 s.
		Advertisement.NextResult = ShowResult.Skipped;
		f.ShowVideoX2();
		Assert.Equal(5000 + gold, Gold);
		Advertisement.NextResult = ShowResult.Finished;
		f.ShowVideoX2();
		Assert.Equal((5000 + 2 * gold, false), (Gold, f.cashX2Button.activeSelf));
		Host.Run(1.1f);
		Assert.Equal((2 * gold).ToString(), f.finalCashValue.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PassingTheMissionDistanceWinsItsPrizeMovesProgressOnAndChecksTheLevel()
	{
		// A 0.3 km target is passed within 8 s. All user actions are completed first so that the
		// level check can level up.
		var s = Scene(Mission(60, 0.3f));
		UserActionsManager.UserActions.ForEach(a => a.progress = a.target);
		s.Drive(8);
		var race = s.Race;
		Assert.Equal(RaceState.Finished, race.Status);
		// Passing mission index 4 makes 5 the current mission, and the 300 prize is added on top
		// of the race gold.
		Assert.Equal(5, CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("currentMission"));
		Assert.Equal(5000 + (int)race.Gold + 300, Gold);
		var f = Finish;
		Assert.Equal(("Mission complete!", false, true, "300"), (f.caption.text, f.restartGO.activeSelf, f.passedGO.activeSelf, f.missionMoney.text));
		// The stored record lies between 1 s and the elapsed race time.
		Assert.InRange(StartRaceButton.missionData.Record, 1f, race.RaceTimer.ElapsedTime);
		Host.Run(2.2f);	// the bar ends: the level check
		// After the bar ends the level is 2, and the first action has a new target of 2.
		Assert.Equal((2, 2f), (LevelManager.Instance.Level, UserActionsManager.UserActions[0].target));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GivingUpAfterACrashPaysEachFigureOnceAndTheFinishWindowShowsThem()
	{
		var s = Scene(Mission());
		s.Drive(1);
		var race = s.Race;
		// goldBonus 2 doubles the total, which the window shows as "Booster x2".
		Race.raceCombos.goldBonus = 2;
		race.AddDistance(10.55f - race.Distance);
		race.RegisterNearMiss(1);
		race.RegisterNearMiss(4);	// 2 + 2 + 8 coins, best combo 4
		race.AddTimeOnLane(12.9f);
		race.RegisterCopKill();
		s.Gpm.GameOver();
		DataModel.deliveringStuff = 20;
		Click(Top.GetComponentInChildren<FinishGameButton>());
		// Pure gold is 105 for 10.55 km, 12 for near misses, 64 for 12.9 s on the opposing lane
		// and 120 for combo 4, giving 301. The total adds 250 for the cop kill, doubles that for
		// the booster and applies the car bonus percentage.
		var pure = 105 + 12 + 64 + 120;
		Assert.Equal(pure, (int)race.pureGold);
		Assert.Equal((int)((pure + 250) * 2 * (1 + race.carBonus / 100f)), (int)race.Gold);
		Assert.Equal(5000 + (int)race.Gold, Gold);
		Assert.Equal(0, DataModel.deliveringStuff);
		var f = Finish;
		// The finish window replaces the revive window, and its countdown buttons are gone after
		// one frame.
		Assert.Equal("FinishGame", Name(Top));
		Host.Frame();
		Assert.Empty(Object.FindObjectsOfType<reviveButtonTime>());
		var figures = new[] { f.caption, f.distanceValue, f.distanceGold, f.nearMissesValue, f.nearMissesGold, f.maxcomboValue, f.maxcomboGold,
			f.opposingLaneValue, f.opposingLaneGold, f.copCountValue, f.copCountMoney, f.boosterBonus, f.boosterBonusGold, f.carBonus, f.carBonusGold };
		Assert.Equal(new[] { "Crashed!", "10.55 km", "105", "x2", "12", "Combo x4", "120", "12.90 sec", "64", "x1", "250", "Booster x2", pure.ToString(), race.carBonus + "%", (pure * race.carBonus / 100f).ToString() },
			figures.Select(l => l.text));
		Assert.Equal((int)race.PointsWithBonus + " Points", f.scoresValue.text);

		// a later end of any kind pays nothing more, the settled race takes no more; a poorer next race keeps the bests
		ReviveManager.Instance.HideAndShowFinishWindow();
		s.Gpm.GameOverTimeOut();
		race.AddDistance(5);
		race.RegisterNearMiss(2);
		DataModel.RaceManager.StartRace(DataModel.RaceManager.PrepareRace());
		Assert.Equal(5000 + (int)race.Gold, Gold);
		DataModel.RaceManager.AbortRace();
		Assert.Equal((5000 + (int)race.Gold, 10.55f, 4), (Gold, DataModel.RaceManager.bestStats[0].distance, DataModel.RaceManager.bestStats[0].maxCombo));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PauseByButtonEscapeOrFocusStopsTheRaceAndUnpauseOrAgainResumes()
	{
		var s = Scene(Mission());
		// The pause button sits on the HUD; Paused checks time scale, race state and top window
		// together.
		var pause = Child<PauseButton>(s.Hud);
		s.Drive(1);
		void Paused(bool on) => Assert.Equal(on ? (0f, RaceState.Paused, "PauseGame") : (1f, RaceState.Playing, null), (Time.timeScale, s.Race.Status, Name(Top)));
		pause.Do();
		Paused(true);
		// While paused, one second of hosting moves neither the race timer nor the car.
		var at = (s.Race.RaceTimer.secondsLeft, s.Player.transform.position);
		Host.Run(1);
		Assert.Equal(at, (s.Race.RaceTimer.secondsLeft, s.Player.transform.position));
		Click(Top.GetComponent<Unpause>());
		Paused(false);
		// Escape pauses, and pressing the button again resumes, so the button toggles.
		Input.ReleaseKey(KeyCode.Escape);
		Host.Frame();
		Paused(true);
		pause.Do();
		Paused(false);
		// Losing focus pauses, regaining it does not resume, and a second loss keeps the race
		// paused.
		Host.Send(pause.gameObject, "OnApplicationFocus", false);
		Paused(true);
		Host.Send(pause.gameObject, "OnApplicationFocus", true);
		Paused(true);
		Host.Send(pause.gameObject, "OnApplicationFocus", false);
		Paused(true);
		pause.Do();
		Paused(false);

		// After a crash the pause button does nothing: the race stays Killed, Revive stays on top,
		// and time is not stopped.
		s.Gpm.GameOver();
		pause.Do();
		Assert.Equal((RaceState.Killed, "Revive"), (s.Race.Status, Name(Top)));
		Assert.True(Time.timeScale > 0);
		Assert.Empty(Host.Exceptions);
	}
}
