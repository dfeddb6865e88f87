using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WellalorBOSS;
using Xunit;

public class GarageTests : HostTest
{
	GarageManager gm;
	BuyItemPanel panel;
	UI_BuyableItemsManager list;
	CarBuyableItemView car0, car1;
	ColorBuyableItemView red, blue;
	DiskBuyableItemView rim;
	VynilBuyableItemView flames, stripes;
	Transform rimPrefab;

	/// <summary>
	/// Walks up the base types until one declares the field. A name that no type declares runs past
	/// object to a null type and throws NullReferenceException.
	/// </summary>
	static void Set(object o, string f, object v)
	{
		for (var t = o.GetType(); ; t = t.BaseType)
			if (t.GetField(f, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) is FieldInfo fi) { fi.SetValue(o, v); return; }
	}

	/// <summary>
	/// Every item costs 100 gold and 2 premium. The label is the upper-cased id, so the list shows
	/// "CAR_1" for "car_1".
	/// </summary>
	T View<T>(string id, BuyableItem item) where T : BuyableItemView
	{
		item.id = id;
		item.price = new Price { gold = 100, premium = 2 };
		var v = Make<T>(id, gm.transform);
		v.label = id.ToUpper();
		// Car views keep their item in "car", every other view in "buyableItem".
		Set(v, v is CarBuyableItemView ? "car" : "buyableItem", item);
		gm.items.Add(v);
		return v;
	}

	static Material Mat(Color c) => new Material((Shader)null) { color = c };

	static void CarPrefab(string id)
	{
		var go = Host.Prefab(id);
		var r = go.AddComponent<CarResources>();
		r.body = go.AddComponent<MeshRenderer>();
		// Two wheels, so the disk check below proves that one rim goes on each wheel.
		for (int i = 0; i < 2; i++) r.wheels.Add(new GameObject("wheel") { transform = { parent = go.transform } }.transform);
		Host.RegisterPrefab("Cars/" + id, go);
	}

	static TextMeshProUGUI Text() => Make<TextMeshProUGUI>();

	// The car shop as its scene file holds it; the player is loaded first, as the start menu does.
	void Shop(int gold = 1000, int premium = 5, bool load = true)
	{
		StartTests.SavedPlayer(gold, premium);
		DataModel.Init();
		CarPrefab("car_0");
		CarPrefab("car_1");
		rimPrefab = Host.Prefab("rim").transform;
		// The builder runs on every load of "CarShop". With load false, a test can wrap it before
		// the first load.
		Host.Scenes["CarShop"] = () =>
		{
			gm = Make<GarageManager>();
			car0 = View<CarBuyableItemView>("car_0", new CarBuyableItem { baseCarFuel = 80 });
			car1 = View<CarBuyableItemView>("car_1", new CarBuyableItem { baseCarHealth = 150 });
			red = View<ColorBuyableItemView>("red", new ColorBuyableItem(Mat(Color.red)) { lodMat = Mat(Color.yellow), universal = true });
			blue = View<ColorBuyableItemView>("blue", new ColorBuyableItem(Mat(Color.blue)) { universal = true, itemBonus = 1.1f });
			rim = View<DiskBuyableItemView>("rim", new DiskBuyableItem { disk = rimPrefab, fuelBonus = 1.5f, carIds = new[] { "car_1" } });
			flames = View<VynilBuyableItemView>("flames", new VynilBuyableItem { textureName = "flames", healthBonus = 1.25f, universal = true });
			stripes = View<VynilBuyableItemView>("stripes", new VynilBuyableItem { healthBonus = 1.5f, carIds = new string[0] });
			Make<GarageCarController>();
			panel = Make<BuyItemPanel>();
			panel.label = Text();
			panel.price = Text();
			panel.captions = new[] { Text(), Text(), Text() };
			panel.values = new[] { Text(), Text(), Text() };
			var entry = Host.Prefab("Entry");
			entry.AddComponent<RectTransform>();
			var ui = entry.AddComponent<UI_BuyableItem>();
			ui.icon = entry.AddComponent<Image>();
			ui.brandName = entry.AddComponent<TextMeshProUGUI>();
			list = Make<UI_BuyableItemsManager>();
			list.buttonPrefab = ui;
			list.panel = panel;
			list.content = Make<RectTransform>("Content");
		};
		if (!load) return;
		Host.LoadNow("CarShop");
		Host.Frame();
	}

	UI_BuyableItem Entry(int i) => list.mButtons[i].GetComponent<UI_BuyableItem>();
	static string[] Texts(TextMeshProUGUI[] t) => t.Where(x => x.gameObject.activeSelf).Select(x => x.text).ToArray();

	[Fact]
	public void ClickingEntriesPreviewsItemsOnTheGarageCar()
	{
		Shop();
		var owned = DataModel.Inventory.CurrentCar;
		owned.Slots[(int)BuyableItemType.Color] = "red";
		owned.Slots[(int)BuyableItemType.Vynil] = "flames";
		list.ShowCars();
		Assert.Equal("CAR_1", Entry(1).brandName.text);
		Click(Entry(1));
		var gc = GarageCarController.Instance;
		Assert.Same(car1.CarBuyableItem, gc.Car);
		Assert.Equal(new[] { "Fuel", "Health", "Bonus" }, Texts(panel.captions));
		// car_1 sets only base health (150), so fuel shows 100. The price text is the gold price.
		Assert.Equal(new[] { "100", "150", "+0%" }, Texts(panel.values));
		Assert.Equal("100", panel.price.text);

		// The owned car comes with its fitted parts.
		Click(Entry(0));
		var res = gc.CarResources;
		Assert.Same(owned, gc.Car);
		Assert.Equal(Color.red, res.body.material.color);
		Assert.IsType<Texture2D>(res.body.material.mainTexture);
		Assert.Equal("flames", res.body.material.mainTexture.name);

		// Parts: only those that fit the car are listed; a colour blends in, a disk goes on each wheel.
		list.ShowDisks();
		// The rim lists only car_1 in carIds, and the shown car is the owned car_0.
		Assert.Empty(list.mButtons);
		list.ShowColors();
		Click(Entry(1));
		Assert.Equal("BLUE", panel.label.text);
		Assert.Equal(new[] { "+10%" }, Texts(panel.values));
		// Selecting an entry does not change the body colour at once; it only reaches blue after a
		// second of frames.
		Assert.Equal(Color.red, res.body.material.color);
		blue.Preview(res);
		Host.Run(1);
		Assert.Equal(Color.blue, res.body.material.color);
		rim.Preview(res);
		Host.Frame();
		// Instantiated copies carry the "(Clone)" suffix, which is stripped before comparing.
		Assert.All(res.wheels, w => Assert.Equal("rim", w.Cast<Transform>().First().name.Replace("(Clone)", "")));

		// Revert puts back the look of the part in the car's slot; Apply sets the slot.
		car0.Apply(red.BuyableItem);
		// Slot 1 is the colour slot.
		Assert.Equal("red", car0.CarBuyableItem.Slots[1]);
		car0.Revert(BuyableItemType.Color);
		Host.Run(1);
		Assert.Equal(Color.red, res.body.material.color);
		// With true the colour is set at once, with no frames run, here and for the LOD material
		// below.
		blue.Preview(res, true);
		car0.Revert(BuyableItemType.Color, "red");
		Assert.Equal(Color.blue, res.body.material.color);

		// Outside the car shop a colour uses its LOD material.
		Host.LoadNow("Race");
		var lod = Make<CarResources>();
		lod.body = lod.gameObject.AddComponent<MeshRenderer>();
		red.Preview(lod, true);
		Assert.Equal(Color.yellow, lod.body.material.color);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BuyingChargesTheBalanceMarksTheItemAndAnswersLevelAndFit()
	{
		Shop(150, 3);
		WindowPrefab(WindowType.NotEnoughMoney);
		var p = DataModel.PlayerInfo;
		var price = car1.BuyableItem.price;
		// Each item costs 100 gold: 150 leaves 50, which is too little for a second buy.
		Assert.True(price.CanBuy());
		Assert.Equal(PurchaseResult.Success, price.BuyWithWindow());
		Assert.Equal(50, (int)p.Gold);
		Assert.Null(Windows.GetLastWindow());
		Assert.False(price.CanBuy());
		// A failed buy charges nothing and opens the NotEnoughMoney window.
		Assert.Equal(PurchaseResult.NotEnoughGold, price.BuyWithWindow());
		Assert.Equal(50, (int)p.Gold);
		Assert.Equal("NotEnoughMoney(Clone)", Windows.GetLastWindow().name);

		car1.BuyableItem.MarkAsBought();
		red.BuyableItem.MarkAsBought();
		rim.BuyableItem.MarkAsBought();
		// One "Buy" analytics event per MarkAsBought, in call order.
		Assert.Equal(new[] { "car_1", "red", "rim" }, WellalorAnalytics.Sent.Where(s => s.Name == "Buy").Select(s => (string)s.Data["id"]));
		Assert.All(UserActionsManager.UserActions, a => Assert.Equal(1f, a.progress));

		// FromJsonOverwrite sets only minLevel; every other field of the item is kept.
		JsonUtility.FromJsonOverwrite("{\"minLevel\":2}", rim.BuyableItem);
		Assert.False(rim.BuyableItem.MinLevelOk);
		// The level is read from PlayerPrefs under LevelKey, so no scene is needed.
		PlayerPrefs.SetInt(LevelManager.LevelKey, 2);
		Assert.True(rim.BuyableItem.MinLevelOk);
		Assert.True(car0.BuyableItem.CanBeUsed("car_1"));
		Assert.True(red.BuyableItem.CanBeUsed("car_0"));
		Assert.False(rim.BuyableItem.CanBeUsed("car_0"));
		Assert.True(rim.BuyableItem.CanBeUsed("car_1"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PriceChargesOnlyItsOwnBalance()
	{
		StartTests.SavedPlayer(100, 3);
		DataModel.Init();
		var p = DataModel.PlayerInfo;
		var premium = new Price { gold = 50, premium = 2, canBuyForCash = false };
		// canBuyForCash false charges premium only: 3 becomes 1, and gold stays 100.
		Assert.Equal(PurchaseResult.Success, premium.Buy());
		Assert.Equal((100, 1), ((int)p.Gold, (int)p.Premium));
		// Only 1 premium is left for a price of 2. The result is still NotEnoughGold.
		Assert.Equal(PurchaseResult.NotEnoughGold, premium.Buy());
		Assert.Equal((100, 1), ((int)p.Gold, (int)p.Premium));
		// This price charges gold only (100 becomes 0); its premium of 5 is never checked against
		// the 1 held.
		Assert.Equal(PurchaseResult.Success, new Price { gold = 100, premium = 5 }.Buy());
		Assert.Equal((0, 1), ((int)p.Gold, (int)p.Premium));
		Assert.False(new Price().CanBuy());
	}

	[Fact]
	public void CarStatsComeFromTheSlotsAndCloneIsIndependent()
	{
		Shop();
		var car = car0.CarBuyableItem;
		// car_0 sets only base fuel (80), so health is the default 100.
		Assert.Equal((100f, 80f), (car.Health, car.Fuel));
		Assert.Equal(10, car.Slots.Count);
		car.Slots[(int)BuyableItemType.Vynil] = "flames";
		car.Slots[(int)BuyableItemType.Disk] = "rim";
		car.ResetStats();
		// flames gives 100 × 1.25 = 125 health; rim gives 80 × 1.5 = 120 fuel.
		Assert.Equal((125f, 120f), (car.Health, car.Fuel));
		car.Slots[(int)BuyableItemType.Vynil] = "stripes";
		// Stats change only on ResetStats; then stripes gives 100 × 1.5 = 150.
		Assert.Equal(125f, car.Health);
		car.ResetStats();
		Assert.Equal(150f, car.Health);
		car.itemBonus = 1.1f;
		car.Slots[(int)BuyableItemType.Color] = "blue";
		car.ResetStats();
		// itemBonus 1.1 and the blue paint's 1.1 each count as 10 percent.
		Assert.Equal(20f, car.CarBonus);	// percent: the car's own 10 and the paint's 10
		Assert.True(car.CarContains(car0.BuyableItem) && car.CarContains(rim.BuyableItem));
		Assert.False(car.CarContains(car1.BuyableItem) || car.CarContains(flames.BuyableItem) || car.CarContains(red.BuyableItem));

		// Changing the copy's slots or price leaves the original untouched. Slot 3 is the vinyl
		// slot.
		var copy = (CarBuyableItem)car.Clone();
		copy.Slots[(int)BuyableItemType.Vynil] = "";
		copy.price.gold = 1;
		Assert.Equal(("car_0", 100f, 120f), (copy.id, copy.Health, copy.Fuel));
		Assert.Equal(("stripes", 100, 150f), (car.Slots[3], car.price.gold, car.Health));
	}

	static Showable Panel(string name, bool shown)
	{
		var s = Make<Showable>(name);
		s.showGO = new GameObject("show") { transform = { localPosition = Vector3.zero } };
		// Shown panels sit at y 0, hidden ones at y -500.
		s.hideGO = new GameObject("hide") { transform = { localPosition = new Vector3(0, -500, 0) } };
		s.showed = shown;
		if (!shown) s.transform.localPosition = s.hideGO.transform.localPosition;
		return s;
	}

	[Fact]
	public void GarageScreensBackButtonAndCameraSwitcher()
	{
		Host.Scenes["LobbyNew"] = () => { };
		Host.Scenes["CarShop"] = () => { };
		Host.LoadNow("CarShop");
		var list = Panel("List", true);
		var menu = Panel("Menu", false);
		var back = Make<GarageBackButton>();
		back.toHide = new[] { list };
		back.toShow = new[] { menu };
		back.sceneToLoadIfAllIsHidden = "LobbyNew";
		var open = Make<ShowHideButton>();
		open.toShow = new[] { list };
		open.toHide = new[] { menu };
		// A panel counts as shown only if both its flag and its position agree.
		bool Shown(Showable s) => s.showed && s.transform.localPosition.y == 0;

		back.Click();
		Host.Run(1);
		Assert.True(Shown(menu) && !Shown(list));
		open._Click();
		Host.Run(1);
		Assert.True(Shown(list) && !Shown(menu));

		var cam = Make<Camera>("Main");
		cam.gameObject.tag = "MainCamera";
		var orbit = cam.gameObject.AddComponent<cameraOrbitGarage>();
		var sw = Make<GUI_CameraStateSwitcher>();
		sw.GuiElements = new[] { list, menu };
		var toggle = Make<CamStateButton>();
		toggle.switcher = sw;
		Host.Frame();
		void Check(float x, float y, bool shown)
		{
			Host.Run(1);
			Assert.Equal((x, y), (orbit.xTreshholdSwipe, orbit.yTreshholdSwipe));
			Assert.True(Shown(list) == shown && Shown(menu) == shown);
		}
		// G hides the GUI and sets the swipe thresholds to 2; F shows it and restores 360 and 200.
		Input.PressKey(KeyCode.G);
		Check(2, 2, false);
		Input.PressKey(KeyCode.F);
		Check(360, 200, true);
		// Fingers moving from 300 apart to 50 apart pinch in and hide the GUI; the reverse pinch
		// shows it again.
		FingerGestures.Pinch(new Vector2(0, 0), new Vector2(300, 0), new Vector2(100, 0), new Vector2(150, 0));
		Check(2, 2, false);
		FingerGestures.Pinch(new Vector2(100, 0), new Vector2(150, 0), new Vector2(0, 0), new Vector2(300, 0));
		Check(360, 200, true);
		Click(toggle);
		Check(2, 2, false);
		Click(toggle);
		Check(360, 200, true);

		// With nothing open, back leaves the garage.
		list.Hide();
		// With nothing open, back loads sceneToLoadIfAllIsHidden.
		back.Click();
		Host.Frame();
		Assert.Equal("LobbyNew", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShowCarWithPowerOpensTheCarListAndCentresThatCar()
	{
		Host.Scenes["Loading"] = () => Make<LoadingScreen>();
		Shop(load: false);
		var shop = Host.Scenes["CarShop"];
		RectTransform content = null, mask = null;
		Host.Scenes["CarShop"] = () =>
		{
			shop();
			var scroll = Make<RectTransform>("Scroll").gameObject;
			// Kept inactive while wired and activated last, so the components on it start with
			// every field set.
			scroll.SetActive(false);
			var rect = scroll.AddComponent<ScrollRect>();
			rect.vertical = false;
			mask = Make<RectTransform>("Mask", scroll.transform);
			mask.sizeDelta = new Vector2(400, 100);
			content = (RectTransform)list.content;
			content.parent = mask;
			content.sizeDelta = new Vector2(1000, 100);
			rect.content = content;
			var centering = scroll.AddComponent<CenteringScroll>();
			centering.mScrollRect = rect;
			centering._MaskTransform = mask;
			centering._LayoutTransform = content;
			var launcher = Make<CarShopEventLauncher>();
			launcher.carsButton = Make<Button>();
			launcher.carsButton.onClick.AddListener(list.ShowCars);
			launcher.buyableItemsManager = list;
			launcher.centeringScroll = centering;
			scroll.SetActive(true);
		};
		Host.LoadNow("Lobby");
		// car_0 has 100 health and car_1 has 150; the test expects power 130 to pick car_1.
		CarShopEventLauncher.ShowCarWithPower(130);
		Host.Run(0.2f);
		Assert.Empty(Host.Exceptions);
		Assert.Equal("CarShop", Application.loadedLevelName);
		Assert.Equal("CAR_1", panel.label.text);
		Assert.Same(car1.CarBuyableItem, GarageCarController.Instance.Car);
		// The list's layout places the entries 300 apart.
		for (int i = 0; i < list.mButtons.Count; i++)
			((RectTransform)list.mButtons[i].transform).anchoredPosition = new Vector2(150 + 300 * i, 0);
		Host.Run(2);
		// Entry 1 is at 150 + 300 = 450, so the content shifts by -450.
		Assert.Equal(-450f, content.anchoredPosition.x, 3);
		Assert.False(CarShopEventLauncher.show);
		Assert.Empty(Host.Exceptions);
	}
}
