/*
 * Assembles the race scene in code for the tests. Register installs the data model, the scene
 * factories, the window prefabs and a player car prefab held by a GarageManager. Build presses a
 * StartRaceButton so the loading scene runs and then the registered "Race" factory runs Make. Make
 * builds the camera, HUD, road, traffic pool and GamePlayManager under one inactive root,
 * activates it, and the factory stores the result in the static Last. Player, Car and Collide come
 * from the car that GamePlayManager exposes as carLod after activation. Go and Drive use fields
 * that only Make fills.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// The race scene as its scene file holds it: straight road along +z, a forward lane at x=3 and an
/// oncoming one at x=-6, the player car (car_0 LOD served by GarageManager) spawned at the origin.
/// Build() starts a race (mission or free ride) and loads the scene; Go() does what the countdown does.
public class RaceScene
{
	/// <summary>
	/// Set by the race scene factory that Register installs, so after each load or reload it points
	/// at the newest scene; Build returns it once the load has had its frames.
	/// </summary>
	public static RaceScene Last;
	/// <summary>
	/// Handles to the scene's components, all assigned in Make; Player, Car and Collide are read
	/// from the spawned car only after the root is active.
	/// </summary>
	public GamePlayManager Gpm; public PlayerControl Player; public CarControl Car; public CarCollide Collide;
	public TrafficGenerator Traffic; public SpawnPool Pool; public RoadTileLoader Road; public CamSmoothFollow Cam;
	public GameScoresView Scores; public RaceTimeManager Timer; public ComboVisual Combo; public guiEffectsManager Effects;
	public CopUISystem Cops; public KeysControll Keys; public AccControll Tilt; public pedalPress Gas, Brake, Left, Right;
	public GameObject Hud;
	/// <summary>
	/// Read through the data model on each access, so it follows whatever race the race manager
	/// holds now, including a new one after a restart.
	/// </summary>
	public Race Race => DataModel.RaceManager.CurrentRace;

	/// <summary>
	/// Shorthand for HostTest.Make, so the static helpers here and in RaceTests can create a
	/// component with an optional name and parent.
	/// </summary>
	public static T Add<T>(string name = null, Transform parent = null) where T : Component => HostTest.Make<T>(name, parent);

	/// <summary>
	/// Each label gets its own "panel" object under p, so hiding a label's parent hides only that
	/// label; RaceTests checks the timer's panel is hidden in free ride.
	/// </summary>
	static TextMeshProUGUI Label(Transform p) => Add<TextMeshProUGUI>("label", Add<RectTransform>("panel", p).transform);

	/// Data model, the garage with the car LOD, the scenes (Loading, Race) and bare window prefabs.
	public static void Register(string scene = "Race")
	{
		// The data model is initialised only once, after a saved player with 5000 gold is seeded,
		// so calling Register again keeps the current player data.
		if (!DataModel.IsInitialized) { StartTests.SavedPlayer(5000); DataModel.Init(); }
		// The loading scene adds a LoadingScreen; loading the race scene builds a fresh RaceScene
		// and stores it in Last.
		Host.Scenes["Loading"] = () => Add<LoadingScreen>();
		Host.Scenes[scene] = () => Last = new RaceScene().Make();
		// Each window the race may open gets a bare prefab unless one is already loadable under
		// Windows/, as the booster test registers before calling Register.
		foreach (var w in new[] { WindowType.Booster, WindowType.Revive, WindowType.FinishGame, WindowType.PauseGame })
			if (!(Resources.Load("Windows/" + w) is GameObject)) HostTest.WindowPrefab(w);
		// The car prefab is built once; an existing GarageManager means an earlier Register has
		// done it.
		if (GarageManager.Instance != null) return;
		var car = Host.Prefab(Inventory.StartingCarId);
		car.layer = LayerMask.NameToLayer("Car");
		car.AddComponent<Rigidbody>();
		var cc = car.AddComponent<CarControl>();
		var pc = car.AddComponent<PlayerControl>();
		pc.control = cc;
		pc.lookAtPoint = Add<Transform>("lookAt", car.transform);
		pc.mecollider = car.AddComponent<ME.MECollider>();
		// Collider box 2 wide, 1.5 high and 4.5 long; the traffic prefab in Make uses the same
		// size.
		pc.mecollider.size = new Vector3(2f, 1.5f, 4.5f);
		var v = car.AddComponent<CarVisuals>();
		car.AddComponent<CarResources>().carVisuals = v;
		v.crashEffect = Add<ParticleSystem>("crash", car.transform);
		v.sparksEffect = Add<ParticleSystem>("sparks", car.transform);
		v.sparksStayEffect = Add<ParticleSystem>("sparksStay", car.transform);
		// This one collider is both the one CarVisuals ignores and CarCollide's body collider,
		// which reads it back from index 0.
		v.ignoredColliders = new Collider[] { Add<Collider>("body", car.transform) };
		v.bobyMesh = v.MeshFR = Add<MeshRenderer>("mesh", car.transform);
		v.backFlares = new GameObject("backFlares"); v.backFlares.transform.parent = car.transform;
		v.backReflectionFlares = new GameObject("backRefl"); v.backReflectionFlares.transform.parent = car.transform;
		v.lightPoint = new GameObject("lightPoint"); v.lightPoint.transform.parent = car.transform;
		v.lightBeam = new GameObject("lightBeam"); v.lightBeam.transform.parent = car.transform;
		var col = car.AddComponent<CarCollide>();
		col.carvisual = v;
		col.bodyCollider = v.ignoredColliders[0];
		col.ScratchBodyAudio = car.AddComponent<AudioSource>();
		// The garage object is inactive while the car is added to carLODs, so GarageManager's
		// Awake and OnEnable, which Unity defers until activation, already see the car.
		var g = new GameObject("Garage");
		g.SetActive(false);
		g.AddComponent<GarageManager>().carLODs.Add(car);
		g.SetActive(true);
	}

	/// Starts a race for the mission (null: free ride) with the race's restart button (the lobby's start left the
	/// mission; no ad loaded yet), through the loading scene.
	public static RaceScene Build(MissionData mission = null, bool go = true)
	{
		// Safe to run again here: the data model and car are only set up when missing, and the
		// factories are overwritten.
		Register();
		// Set on the button class's static field before the button is made and started; null gives
		// free ride.
		StartRaceButton.missionData = mission;
		Add<VideoManager>();
		var start = Add<StartRaceButton>();
		(start.restartCurrent, start.scene) = (true, "Race");
		start.StartRace();
		// Three frames let the load pass through Loading into Race, after which the factory has
		// set Last.
		for (int i = 0; i < 3; i++) Host.Frame();
		// With go false the race stays before the countdown's end, which
		// RaceMoneyPointsAndComboColourByLevel needs so only its own calls change the totals.
		if (go) Last.Go();
		return Last;
	}

	/// The countdown's end: player control, traffic and the clock start.
	public void Go()
	{
		Player.GoGoGo();
		Traffic.Activate();
		Timer.StartTimer();
	}

	/// <summary>
	/// Sets the gas input once and advances the host by the given time; it does not call Go, so the
	/// race must already be running for the car to move.
	/// </summary>
	public void Drive(float seconds, float gas = 1f)
	{
		PlayerControl.SendInputGas(gas);
		Host.Run(seconds);
	}

	/// <summary>
	/// Everything is built under a root kept inactive until the end, so each component's fields are
	/// filled before its Awake and OnEnable run on activation.
	/// </summary>
	RaceScene Make()
	{
		var root = new GameObject("Scene");
		root.SetActive(false);
		var t = root.transform;
		var cam = Add<Camera>("Main Camera", t);
		cam.gameObject.tag = "MainCamera";
		Cam = cam.gameObject.AddComponent<CamSmoothFollow>();
		Add<PlaylistController>(null, t).clips.Add(new AudioClip("menu", 60));

		// Every HUD widget is a child of Hud, and each Label call adds a separate panel under it.
		Hud = new GameObject("HUD"); Hud.transform.parent = t; var h = Hud.transform;
		Scores = Add<GameScoresView>(null, h);
		Scores.scoresLabel = Label(h); Scores.distanceLabel = Label(h); Scores.healthSlider = Add<Slider>(null, h);
		Timer = Add<RaceTimeManager>(null, h);
		// The timer gets an AudioSource with a clip; the pedals test expects it to play once
		// little time is left.
		Timer.ui = Label(h); Timer.distance = Label(h); (Timer.audioSource = Timer.gameObject.AddComponent<AudioSource>()).clip = new AudioClip("tick", 9);
		Combo = Add<ComboVisual>(null, h);
		Combo.slider = Add<Slider>(null, h); Combo.label = Label(h); Combo.canvas = Add<CanvasGroup>(null, h);
		Effects = Add<guiEffectsManager>(null, h);
		// Two providers per kind, each with its own animation, particle system and label that
		// starts fully transparent; the tests read index 0 for the newest near miss and coins
		// text.
		LabelProvider[] Labels() { var l = new LabelProvider[2]; for (int i = 0; i < 2; i++) { l[i] = Add<LabelProvider>(null, h); l[i].anim = l[i].gameObject.AddComponent<Animation>(); l[i].effect = l[i].gameObject.AddComponent<ParticleSystem>(); l[i].label = Label(h); l[i].label.color = new Color(1, 1, 1, 0); } return l; }
		Effects.NearMissLabels = Labels(); Effects.CoinsLabels = Labels();
		Cops = Add<CopUISystem>(null, h);
		Cops.empty = Add<Image>(null, h); Cops.progress = Add<Image>(null, h); Cops.full = Add<Image>(null, h);
		Keys = Add<KeysControll>(null, h);
		Tilt = Add<AccControll>(null, h);
		// Each pedal is a child of an Image named after its pedal type.
		pedalPress Pedal(pedalPress.PedalType type) { var p = Add<pedalPress>(null, Add<Image>(type.ToString(), h).transform); p.pedalType = type; return p; }
		Gas = Pedal(pedalPress.PedalType.THROTTLE); Brake = Pedal(pedalPress.PedalType.BRAKE);
		Left = Pedal(pedalPress.PedalType.LEFT); Right = Pedal(pedalPress.PedalType.RIGHT);

		var level = Host.Prefab("Level");
		Road = level.AddComponent<RoadTileLoader>();
		// Ten tiles laid end to end, 200 long each: tile i runs from z = i*200 to i*200 + 200
		// (tile 3 spans 600 to 800), so together they cover z 0 to 2000.
		for (int i = 0; i < 10; i++)
		{
			var tile = Add<RoadTile>("tile" + i, level.transform);
			Road.tiles.Add(tile);
			(tile.startPoint = Add<Transform>("start", tile.transform)).position = new Vector3(0, 0, i * 200);
			(tile.endPoint = Add<Transform>("end", tile.transform)).position = new Vector3(0, 0, i * 200 + 200);
		}
		// Two lanes as the class comment places them, x=3 forward and x=-6 oncoming, each a
		// four-point spline from z 0 to 2000.
		foreach (var x in new[] { 3f, -6f })
		{
			var track = Add<BezierSplineComponent>("track", level.transform);
			track.points = new List<Vector3> { new Vector3(x, 0, 0), new Vector3(x, 0, 700), new Vector3(x, 0, 1400), new Vector3(x, 0, 2000) };
			Road.splineTracks.Add(track);
		}
		// Speeds by track index: 20 for splineTracks[0] at x=3, -20 for the oncoming track at
		// x=-6.
		Road.tracksSpeed = new[] { 20f, -20f };

		// The traffic car carries a HingeJoint and CarCollideJoint and the player car's collider
		// size; the pool lists it, and RaceTests reads it back as prefabs["mob"].
		var mob = Host.Prefab("mob");
		mob.layer = LayerMask.NameToLayer("MobLayer");
		mob.AddComponent<MobCar>();
		mob.AddComponent<Rigidbody>();
		mob.AddComponent<HingeJoint>();
		mob.AddComponent<CarCollideJoint>();
		mob.AddComponent<ME.MECollider>().size = new Vector3(2f, 1.5f, 4.5f);
		Pool = Add<SpawnPool>("Traffic", t);
		Pool.poolName = "Traffic";
		Pool.prefabList.Add(mob.transform);
		Traffic = Add<TrafficGenerator>(null, t);

		Gpm = Add<GamePlayManager>(null, t);
		Gpm.playerSpawnPoint = Add<Transform>("spawn", t);
		Gpm.levelProvider = Gpm.gameObject.AddComponent<LevelToLoadProvider>();
		// The provider's levels field is reached by reflection with non-public binding flags; both
		// entries are the same level object.
		typeof(LevelToLoadProvider).GetField("levels", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(Gpm.levelProvider, new List<GameObject> { level, level });
		Gpm.beamsLight = Host.Prefab("beams");
		Gpm.stuffCanvas = Host.Prefab("stuff");
		Gpm.glassTexture = Add<Image>("glass", h);
		Gpm.bloodTexture = Add<Image>("blood", h);
		// The lines after read Gpm.carLod at once, so the player car has to be in place by the end
		// of this activation.
		root.SetActive(true);
		Player = Gpm.carLod.GetComponent<PlayerControl>();
		Car = Player.control;
		Collide = Player.GetComponent<CarCollide>();
		// Road is re-read from InstancePool after activation, replacing the component added to the
		// level prefab above.
		Road = InstancePool.Get<RoadTileLoader>();
		return this;
	}
}
