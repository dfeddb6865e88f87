using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WellalorBOSS;
using WellalorBOSS.UI;
using Xunit;
using PT = UILobbyPick.PickType;

public class LobbyTests : HostTest, IDisposable
{
	// Every lobby job runs clean: no exception swallowed by the host.
	public void Dispose() => Assert.Empty(Host.Exceptions);

	UILobbyPick lab, shop;
	UILobbyPickManager man;
	UILobbyLabButton labBtn;
	UILobbyRetailButton shopBtn;
	UILobbyFreeRacePick free;
	CameraPlainNavigation nav;
	Transform cam;
	Action<GameObject> more;

	// Gives a component's unset object fields child objects, as the scene file wires them.
	static T Wire<T>(T c) where T : Component
	{
		// Covers only public instance fields. Fields already set are kept, and types other than
		// Component or GameObject are skipped.
		foreach (var f in typeof(T).GetFields()) {
			var t = f.FieldType; var e = t.IsArray ? t.GetElementType() : t;
			if (f.GetValue(c) != null || !(typeof(Component).IsAssignableFrom(e) || e == typeof(GameObject))) continue;
			var go = new GameObject(f.Name);
			go.transform.parent = c.transform;
			go.AddComponent<RectTransform>();
			// An abstract component type cannot be added, so ScaleImageAppear stands in for it.
			// Every child also gets a RectTransform.
			object v = e == typeof(GameObject) ? go : go.AddComponent(e.IsAbstract ? typeof(ScaleImageAppear) : e);
			// An array field gets a one-element array.
			if (t.IsArray) { var a = Array.CreateInstance(e, 1); a.SetValue(v, 0); v = a; }
			f.SetValue(c, v);
		}
		return c;
	}

	UILobbyPick Site(string name, PT type, Transform root, float x)
	{
		var s = Make<UILobbyPick>(name, root);
		// 75 stuff and 3000 cash are the capacities behind the clamps asserted below.
		s.pickType = type; s.stuffCapacity = 75; s.cashCapacity = 3000;
		s.missionData = new MissionData { index = (int)type, raceMap = RaceMap.City };
		s.transform.position = new Vector3(x, 0, 5);
		Wire(s).startButton.scene = "Race";
		s.icon.gameObject.AddComponent<Image>();
		s.TimerObj.SetActive(false);
		return s;
	}

	void Lobby()
	{
		Make<VideoManager>();
		cam = new GameObject("Camera").transform;
		cam.position = new Vector3(0, 10, 0);
		cam.rotation = Quaternion.Euler(45, 0, 0);
		var root = new GameObject("Lobby");
		// The root stays inactive until all fields and the `more` hook are set, so its components
		// wake fully wired.
		root.SetActive(false);
		nav = root.AddComponent<CameraPlainNavigation>();
		nav.mCamera = cam; nav.clampX = nav.clampY = new Vector2(-10, 10); nav.xSpeed = 600;
		root.AddComponent<CameraZoomPinch>().mCamera = cam;
		man = root.AddComponent<UILobbyPickManager>();
		man.picks = new[] { lab = Site("Lab", PT.LAB, root.transform, 2), shop = Site("Shop", PT.RETAIL, root.transform, 8) };
		man.freeRacePick = free = Wire(Make<UILobbyFreeRacePick>("Free", root.transform));
		free.startButton.scene = "Race";
		labBtn = Make<UILobbyLabButton>("LabButton", lab.transform);
		labBtn.pick = lab; labBtn.raceButton = lab.startButton;
		shopBtn = Make<UILobbyRetailButton>("ShopButton", shop.transform);
		shopBtn.pick = shop; shopBtn.raceButton = shop.startButton;
		more?.Invoke(root);
		root.SetActive(true);
	}

	static void Prefab<T>() where T : Window =>
		Host.RegisterPrefab("Windows/" + typeof(T).Name, Wire(Host.Prefab(typeof(T).Name).AddComponent<T>()).gameObject);

	void Boot(int gold = 5000, float storage = 0)
	{
		StartTests.SavedPlayer(gold, 0, 100, storage);
		DataModel.Init();
		Host.Scenes["Lobby"] = Lobby;
		Host.Scenes["Race"] = () => { };
		Prefab<TwoButtonWindow>(); Prefab<OneButtonWindow>();
		WindowPrefab(WindowType.Booster);
		Host.LoadNow("Lobby");
		Host.Frame();
	}

	static TwoButtonWindow Asked() => Windows.GetLastWindow() as TwoButtonWindow;
	static int Events(string key) => WellalorAnalytics.Sent.Count(e => e.Data != null && e.Data.ContainsKey(key));
	static bool BoosterOpened() => Windows.GetLastWindow().name.StartsWith("Booster");

	[Fact]
	public void InvestMovesGoldIntoLabReportsOnceAndSetsPush()
	{
		Boot(5000);
		shop.stuff = 25;
		Host.Frame();
		labBtn.Invest();
		Assert.Equal(4000, (int)DataModel.PlayerInfo.Gold);
		Assert.Equal(1000f, lab.cash, 1);
		Assert.True(DataModel.pushNeeded);
		Assert.Equal(PT.LAB, DataModel.type);
		Assert.InRange(DataModel.timeToCompleteLatestTask, 3590, 3600);
		labBtn.Invest();
		Assert.Equal(3000, (int)DataModel.PlayerInfo.Gold);
		// Two invests of 1000 each, yet "First Cook" is reported once.
		Assert.Equal(1, Events("First Cook"));
	}

	[Fact]
	public void InvestIsCappedByGoldStepAndFreeRoom()
	{
		Boot(1500);
		lab.cashCapacity = 2500;
		// 1500 gold: the first invest takes 1000, the second the remaining 500.
		labBtn.Invest();
		labBtn.Invest();
		Assert.Equal(0, (int)DataModel.PlayerInfo.Gold);
		Assert.Equal(1500f, lab.cash, 1);
		DataModel.PlayerInfo.Gold = 5000;
		lab.cash = 2000;
		// 2000 in a 2500 lab leaves room for only 500.
		labBtn.Invest();
		Assert.Equal(4500, (int)DataModel.PlayerInfo.Gold);
		Assert.Equal(2500f, lab.cash, 1);
	}

	[Fact]
	public void SitesProduceEachFrameStopAtLimitsAndCatchUpAfterLeaving()
	{
		Boot();
		lab.cash = 2000; shop.stuff = 25;
		lab.OnShowData();
		Host.Frame(0);
		// 2000 cash could make 100 stuff, but only 75 fit. At 50 stuff an hour, filling up takes
		// 1:30:00.
		Assert.Equal("<mspace=2.5em>1</mspace>:<mspace=2.5em>30</mspace>:<mspace=2.5em>00", lab.TimerText.text);
		Assert.True(lab.TimerObj.activeSelf && lab.icon.GetBool("PlayAnimation") && lab.workingVFX.isPlaying && !shop.TimerObj.activeSelf);
		Host.Run(37, 0.5f);
		// Over 37 s the lab turns 1000/3600 cash per second into 50/3600 stuff: 10.28 cash makes
		// 0.514 stuff. The shop sells stuff at 60 cash each.
		Assert.Equal(0.514f, lab.stuff, 3); Assert.Equal(1989.72f, lab.cash, 2);
		Assert.Equal(24.486f, shop.stuff, 3); Assert.Equal(30.83f, shop.cash, 2);
		// Shown values are truncated, not rounded.
		Assert.Equal("24", shop.stuffText.text); Assert.Equal("30", shop.cashText.text);
		// A tiny remainder runs out within two frames, and the animation and VFX stop.
		shop.stuff = 0.0001f;
		Host.Frame(); Host.Frame();
		Assert.Equal(0f, shop.stuff);
		Assert.False(shop.icon.GetBool("PlayAnimation") || shop.workingVFX.isPlaying);

		lab.cash = 500; lab.stuff = 0; shop.stuff = 25; shop.cash = 0;
		Host.LoadNow("Race");
		// Saved as DateTime.ToBinary text; an hour back makes the next load catch up one hour.
		foreach (var n in new[] { "Lab", "Shop" })
			PlayerPrefs.SetString(n + "_lastLoadTime", DateTime.Now.AddHours(-1).ToBinary().ToString());
		Host.LoadNow("Lobby");
		// 500 cash makes 25 stuff, and selling 25 stuff gives 25 × 60 = 1500.
		Assert.Equal(25f, lab.stuff, 2); Assert.Equal(0f, lab.cash);
		Assert.Equal(0f, shop.stuff, 2); Assert.Equal(1500f, shop.cash);
	}

	[Fact]
	public void OfflineCatchUpIsClampedPerSiteType()
	{
		Boot();
		void Away(double hours, float labStuff, float labCash, float shopStuff, float shopCash)
		{
			lab.stuff = labStuff; lab.cash = labCash; shop.stuff = shopStuff; shop.cash = shopCash;
			Host.Broadcast("OnApplicationPause", true);
			foreach (var n in new[] { "Lab", "Shop" })
				PlayerPrefs.SetString(n + "_lastLoadTime", DateTime.Now.AddHours(-hours).ToBinary().ToString());
			Host.Broadcast("OnApplicationPause", false);
		}
		// Lab limited by its stuff room, shop by its cash room.
		Away(1, 70, 3000, 75, 2800);
		Assert.Equal(75f, lab.stuff); Assert.Equal(2900f, lab.cash, 0);
		Assert.Equal(71.67f, shop.stuff, 2); Assert.Equal(3000f, shop.cash);
		// A clock moved back gives nothing; saved values past capacity are clamped.
		Away(-1, 90, 100, 10, 3500);
		Assert.Equal(75f, lab.stuff); Assert.Equal(100f, lab.cash);
		Assert.Equal(10f, shop.stuff); Assert.Equal(3000f, shop.cash);
	}

	[Fact]
	public void PickUpAsksLoadsCarStartsRaceAndStuffReachesStorage()
	{
		Boot();
		lab.stuff = 60.4f;
		lab.OnShowData();
		labBtn.PickUP();
		// Of 60.4 stuff one trip carries 50.
		Assert.Equal("Your car picks up 50 stuff. Bring it home safely!", Asked().text.text);
		Asked().OnCancel();
		Assert.Null(Windows.GetLastWindow());
		labBtn.PickUP();
		Asked().OnOk();
		Assert.Equal(50, DataModel.deliveringStuff);
		Assert.Equal(10.4f, lab.stuff, 2);
		Assert.Same(lab.missionData, StartRaceButton.missionData);
		Assert.True(BoosterOpened());

		Host.LoadNow("Lobby");
		Host.Frame();
		// The 50 delivered stuff reaches storage, and bullets go from 100 to 200.
		Assert.Equal(50f, DataModel.PlayerInfo.StuffStorage);
		Assert.Equal(200, (int)DataModel.PlayerInfo.Bullets);
		Assert.Equal(0, DataModel.deliveringStuff);
		// Under one whole unit, the rest is cleared and no question window opens.
		lab.stuff = 0.6f;
		labBtn.PickUP();
		Assert.Equal(0f, lab.stuff);
		Assert.Null(Windows.GetLastWindow());
	}

	[Fact]
	public void DeliverTakesStorageStartsRaceAndStuffReachesSite()
	{
		Boot(storage: 100);
		shop.stuff = 40;
		shop.OnShowData();
		shopBtn.Deliver();
		// The shop holds 40 of 75, so 35 of the 100 stored are delivered.
		Assert.Equal("Your car delivers 35 stuff to the shop. Don't crash on the way!", Asked().text.text);
		Asked().OnOk();
		Assert.Equal(1, DataModel.pickDelivery.pickIndex);
		Assert.Equal(65f, DataModel.PlayerInfo.StuffStorage);
		Assert.Same(shop.missionData, StartRaceButton.missionData);
		Assert.True(BoosterOpened());

		Host.LoadNow("Lobby");
		Host.Frame();
		Assert.Equal(75f, shop.stuff, 1);
		Assert.Null(DataModel.pickDelivery);
		DataModel.PlayerInfo.StuffStorage = 0;
		// With empty storage, no window opens.
		shopBtn.Deliver();
		Assert.Null(Windows.GetLastWindow());
	}

	[Fact]
	public void WithdrawTurnsSiteCashIntoGoldReportedOnce()
	{
		Boot(100);
		shop.cash = 1234.5f;
		Host.LoadNow("Lobby");	// saved and loaded back
		Host.Frame();
		shopBtn.Withdraw();
		// Gold is read back as an int: 100 + 1234.5 gives 1334.
		Assert.Equal(1334, (int)DataModel.PlayerInfo.Gold);
		Assert.Equal(0f, shop.cash);
		shop.gameObject.SetActive(false);	// hidden and shown again: the cash stays withdrawn
		shop.gameObject.SetActive(true);
		Assert.Equal(0f, shop.cash);
		shopBtn.Withdraw();
		shop.cash = 10;
		shopBtn.Withdraw();
		Assert.Equal(1344, (int)DataModel.PlayerInfo.Gold);
		Assert.Equal(1, Events("First Withdraw"));
	}

	[Fact]
	public void SiteWindowsOpenOneAtATimeAndFreeRideStartsFreeRace()
	{
		UILobbyTutorialPick tut = null;
		more = root => tut = Wire(Make<UILobbyTutorialPick>("TutorialPick", root.transform));
		Boot();
		Vector2 Size(Image b) => b.rectTransform.sizeDelta;
		lab.OnShowData();
		Host.Run(1);
		// Opening a site moves the camera to the site's x and z, keeping its height.
		Assert.Equal(new Vector3(2, 10, 5), cam.position);
		Assert.Equal(new Vector2(830, 550), Size(lab.border));
		Assert.True(lab.AdditionalTiles[0].activeSelf);
		Assert.Same(lab, man.active);
		Assert.Contains("weapon_lap", MasterAudio.Played);
		shop.OnShowData();
		Host.Run(1);
		// An open border is 830×550 and a closed one 190×190; opening the shop closes the lab.
		Assert.Equal(new Vector2(190, 190), Size(lab.border));
		Assert.False(lab.AdditionalTiles[0].activeSelf);
		Assert.Same(shop, man.active);
		tut.OnShowData();
		Host.Run(1);
		Assert.Equal(new Vector2(276, 183), Size(tut.border));
		Assert.Null(man.active);
		free.OnShowData();
		Host.Run(1);
		Assert.Equal(new Vector2(830, 550), Size(free.border));
		free.startButton.StartRace();
		// A free ride starts with no mission data.
		Assert.Null(StartRaceButton.missionData);
		Assert.True(BoosterOpened());
		// A click on the lobby background closes the free ride.
		nav.OnPointerClick(new PointerEventData());
		Host.Run(1);
		Assert.False(man.freeridepick);
		Assert.Equal(new Vector2(190, 190), Size(free.border));
		// Opening a site closes the free ride too, so the site's race is not a free ride.
		free.OnShowData();
		lab.OnShowData();
		Host.Run(1);
		Assert.False(free.opened || man.freeridepick);
	}

	[Fact]
	public void LockedSiteShowsRequirementsUntilEverUnlocked()
	{
		more = _ => { lab.carTierPrereq = 2; shop.levelPrereq = 3; };
		Boot();
		string Tried(UILobbyPick s) { s.OnShowData(); var w = (OneButtonWindow)Windows.GetLastWindow(); w?.Hide(); return w?.text.text; }
		Assert.Equal("\nCar tier required: 2", Tried(lab));
		Assert.Equal("\nLevel required: 3", Tried(shop));
		Assert.Null(man.active);
		Assert.True(lab.noCharacterSymbol.gameObject.activeSelf);
		// Requirements met on one load keep the sites unlocked after level and tier drop again.
		PlayerPrefs.SetInt(LevelManager.LevelKey, 3);
		DataModel.Inventory.CurrentCar.tier = 2;
		Host.LoadNow("Lobby");
		PlayerPrefs.SetInt(LevelManager.LevelKey, 1);
		DataModel.Inventory.CurrentCar.tier = 1;
		Host.LoadNow("Lobby");
		Assert.Null(Tried(lab));
		Assert.Null(Tried(shop));
		Assert.Same(shop, man.active);
	}

	[Fact]
	public void DragPansWithinClampsAndGlidesPinchSnapsToZoom()
	{
		Boot();
		var fwd = cam.forward;
		void Pinch(float spread) { Input.SetTouches(new Touch { position = new Vector2(100, 0), deltaPosition = new Vector2(-spread, 0) }, new Touch { position = new Vector2(200, 0), deltaPosition = new Vector2(spread, 0) }); Host.Frame(); Input.SetTouches(); Host.Run(1.1f); }
		// Spreading fingers snaps 50 forward; pinching snaps to 20 behind the start.
		Pinch(10);
		Assert.True((cam.position - (new Vector3(0, 10, 0) + fwd * 50)).magnitude < 0.01f);
		Pinch(-10);
		Assert.True((cam.position - (new Vector3(0, 10, 0) - fwd * 20)).magnitude < 0.01f);

		cam.position = new Vector3(0, 10, 0);
		var e = new PointerEventData() { delta = new Vector2(16, 0) };
		nav.OnBeginDrag(e);
		Host.Frame();
		nav.OnDrag(e);
		// With xSpeed 600, a 16-pixel drag moves the camera -1 on x.
		Assert.Equal(-1f, cam.position.x, 3);
		nav.OnEndDrag(e);
		Host.Frame();
		// After release the camera keeps gliding past -1.9.
		Assert.True(cam.position.x < -1.9f);
		nav.OnBeginDrag(e);
		for (int i = 0; i < 20; i++) nav.OnDrag(e);
		// Held to the clamp at -10 on x; the height never changes.
		Assert.Equal(-10f, cam.position.x);
		Assert.Equal(10f, cam.position.y);
	}

	[Fact]
	public void LobbyTutorialRunsOnceAndStepsMoveGoldStorageAndLabels()
	{
		TutorFakeInvest fake = null;
		StartLobbyTutorial tutor = null;
		more = root => {
			tutor = Make<StartLobbyTutorial>("Tutorial", root.transform);
			tutor.gameObject.AddComponent<TutorialMasterScript>();
			tutor.OnStart = true;
			tutor.picksToDisable = new[] { lab.gameObject, shop.gameObject };
			fake = Make<TutorFakeInvest>("FakePick", root.transform);
			fake.realLabPick = lab.gameObject; fake.realRetailPick = shop.gameObject;
			fake.amount = 500; fake.max = 1000;
			Wire(fake).camera.parent = null;
			(tutor.fakePick = fake.gameObject).SetActive(false);
		};
		Boot(5000, 100);
		Assert.True(fake.gameObject.activeSelf && !lab.gameObject.activeSelf && !shop.gameObject.activeSelf);
		Assert.Equal(0, tutor.GetComponent<TutorialMasterScript>().activeTutorial);
		// The fake invest takes 500 of the 5000 gold.
		fake.DO();
		Assert.Equal(4500, (int)DataModel.PlayerInfo.Gold);
		Host.Run(1.2f);
		Assert.Equal("500/1000", fake.txtLabelCashValues.text);
		Host.Run(5.5f);
		Assert.Equal("0", fake.txtLabelCash.text);
		Assert.Equal("25/75", fake.txtLabelCashStuff.text);
		fake.StuffToStorage();
		// 25 stuff from the fake lab goes into the 100 stored.
		Assert.Equal(125f, DataModel.PlayerInfo.StuffStorage);
		fake.reopenPick();
		Host.Run(3.2f);
		Assert.True(fake.retailPick.activeSelf && !fake.labPick.activeSelf);
		Assert.Equal(new Vector3(-5.373f, 3.8f, -1.764f), fake.camera.position);
		fake.DODeliver();
		// Delivering returns storage to 100, and taking the money adds 1500 gold.
		fake.takeMoney();
		Assert.Equal(100f, DataModel.PlayerInfo.StuffStorage);
		Assert.Equal(6000, (int)DataModel.PlayerInfo.Gold);
		fake.closeTutorPicksRetail();
		Host.Run(2.1f);
		Assert.True(lab.gameObject.activeSelf && shop.gameObject.activeSelf);
		Assert.Equal(25f, lab.stuff, 1);
		Assert.Equal(500f, shop.cash, 0);
		Assert.Equal(120f, DataModel.PlayerInfo.StuffStorage);

		Host.LoadNow("Lobby");
		Host.Frame();
		// The tutorial does not run again on the next load.
		Assert.False(fake.gameObject.activeSelf);
		Assert.True(lab.gameObject.activeSelf);
	}
}
