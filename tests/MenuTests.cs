/*
 * Tests menu-side behaviour against the test host: rewarded video routing and payouts, the consent
 * notice, the window stack, level-loading buttons, small utility buttons, social buttons and the
 * achievement popup, screenshot sharing, loading tips, and level locks. Each test builds the
 * components it needs with Make and drives them through Click, Host.Frame and Host.Run. It then
 * checks the visible state, and most tests also check that Host.Exceptions stayed empty. Shown
 * collects the type field of each "Showed video" analytics event in send order, so assertions can
 * see which network served each view. Restart and Host.Quit split a test into separate launches,
 * so only state that outlives those calls carries over.
 */
using System.Collections.Generic;
using System.Linq;
using SharedAssets.Scripts.SocialShare;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using WellalorBOSS;
using Xunit;
using Appodeal = AppodealAds.Unity.Api.Appodeal;

public class MenuTests : HostTest
{
	/// <summary>
	/// Registers the given key=value text as the config asset; tests call it before creating the
	/// components that read it.
	/// </summary>
	static void Config(string text) => Host.RegisterPrefab("WellalorConfig", new TextAsset(text));
	static List<object> Shown() => WellalorAnalytics.Sent.Where(e => e.Name == "Showed video").Select(e => e.Data["type"]).ToList();
	/// <summary>
	/// Shared ad setup. It seeds a saved player with 0 gold, initialises the data model and presets
	/// the Unity Ads id to "platform" before the managers exist, then runs one frame so they can
	/// start.
	/// </summary>
	static void Ads(string config)
	{
		Config(config);
		StartTests.SavedPlayer(0);
		DataModel.Init();
		Configurator.Instance.PlatformConfiguration.unityAdsID = "platform";
		Make<VideoManager>();
		Make<WellalorAppodeal>();
		Host.Frame();
	}

	[Fact]
	public void VideoButtonPaysOnlyForFinishedView()
	{
		// The unity_android and appodeal_android keys supply the two network ids, and the config
		// value "U" replaces the preset "platform".
		Ads("unity_android=U\nappodeal_android=A");
		Assert.Equal("U", Configurator.Instance.PlatformConfiguration.unityAdsID);
		Assert.Equal("A", Appodeal.AppKey);
		var button = Make<ButtonBuyVideo>();
		// The first click keeps the default result and is the only view that pays. The skipped and
		// failed clicks add nothing, so gold goes from 0 to 1500.
		Click(button);
		Advertisement.NextResult = ShowResult.Skipped;
		Click(button);
		Advertisement.NextResult = ShowResult.Failed;
		Click(button);
		Assert.Equal(1500, (int)DataModel.PlayerInfo.Gold);
		// All three attempts are still reported as shown through Unity Ads, whatever their result.
		Assert.Equal(new object[] { "UnityAds", "UnityAds", "UnityAds" }, Shown());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void UnityAdsStopsAfterConfiguredCountThenAppodealUntilQuit()
	{
		// DefaultUnityAds=2 caps Unity Ads at two views, so the third ShowVideo is served by
		// Appodeal.
		Ads("DefaultUnityAds=2");
		var results = new List<ShowResult>();
		for (int i = 0; i < 3; i++) VideoManager.ShowVideo(results.Add);
		Assert.True(VideoManager.CanShowRewardedVideo());
		// With Appodeal set to fail, the fourth request adds neither a result nor an analytics
		// entry, and Unity Ads stays at two shows.
		Appodeal.NextResultFails = true;
		VideoManager.ShowRewardedVideo(results.Add);
		Assert.Equal(new object[] { "UnityAds", "UnityAds", "Appodeal" }, Shown());
		Assert.Equal(2, Advertisement.ShowCount);
		Assert.Equal(Enumerable.Repeat(ShowResult.Finished, 3), results);
		// After the quit, the next rewarded view goes through Unity Ads again, raising its show
		// count to 3 and the results to 4.
		Host.Quit();
		VideoManager.ShowRewardedVideo(results.Add);
		Assert.Equal(3, Advertisement.ShowCount);

		Restart(); // no network ready: nothing shown, no callback
		// A cap of 0 with no Appodeal component leaves no network ready, so the ShowVideo below
		// never invokes its callback and the count stays at 4.
		Config("DefaultUnityAds=0");
		Make<VideoManager>();
		Host.Frame();
		Assert.False(VideoManager.CanShowVideo() || VideoManager.CanShowRewardedVideo());
		VideoManager.ShowVideo(results.Add);
		Assert.Equal(4, results.Count);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AdmobAndApplovinWrappersReportFinishedView()
	{
		// Both wrapper components are created first. Fresh wrapper objects are then used through
		// IVideoAds, and each must be ready for both kinds of ad and report Finished for a plain
		// video.
		Make<WellalorAdmobVideoAds>();
		Make<WellalorApplovin>();
		var results = new List<ShowResult>();
		foreach (var ad in new IVideoAds[] { new AdmobVideoAds(), new ApplovinVideoAds() })
		{
			Assert.True(ad.CanShowVideo(), ad.Name);
			ad.ShowVideo(results.Add);
			Assert.True(ad.CanShowRewarded(), ad.Name);
		}
		Assert.Equal(new[] { ShowResult.Finished, ShowResult.Finished }, results);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ConsentStoredShowsBannerInStartMenuAndHidesNoticeLater()
	{
		GameObject notice = null;
		// The scene factory keeps a reference to the notice so its state can be read after each
		// load.
		Host.Scenes["StartMenu"] = () => notice = Make<CheckUp>("Notice").gameObject;
		Host.LoadNow("StartMenu");
		Assert.True(notice.activeSelf);
		// Storing consent shows the banner at once; after a quit and restart, the stored consent
		// hides the notice when StartMenu loads again.
		notice.AddComponent<SettingsUp>().SetDataRead();
		Assert.True(BannerAds.Shown);
		Host.Quit();
		Restart();
		Host.Scenes["StartMenu"] = () => notice = Make<CheckUp>("Notice").gameObject;
		Host.LoadNow("StartMenu");
		Assert.False(notice.activeSelf);
	}

	[Fact]
	public void WindowsOpenAndCloseInStackOrderWithButtonsAndEscape()
	{
		// The Exit window gets a HideWindowOnClick so that clicking it closes it later; Ok is the
		// window the open button shows.
		WindowPrefab(WindowType.Exit).AddComponent<HideWindowOnClick>();
		WindowPrefab(WindowType.Ok);
		var open = Make<ShowWindowOnClick>();
		open.windowType = WindowType.Ok;
		Make<MainMenuBackButton>();
		var last = Make<HideLastWindow>();
		void Escape() { Input.ReleaseKey(KeyCode.Escape); Host.Frame(); }
		// Instantiated windows carry the prefab name plus "(Clone)", which TopIs compares against.
		bool TopIs(WindowType t) => Windows.GetLastWindow()?.name == t + "(Clone)";

		// Escape with no window open puts the Exit window on top.
		Escape();
		Assert.True(TopIs(WindowType.Exit));
		var exit = Windows.GetLastWindow();
		Click(open);
		Assert.True(TopIs(WindowType.Ok));
		// HideLastWindow closes only the top window, which leaves Exit on top again.
		Click(last);
		Assert.True(TopIs(WindowType.Exit));
		open.Show();
		var hide = Make<ButtonHideWindow>();
		hide.window = exit;
		hide.delay = 1;
		// A hide with a 1 s delay takes Exit off the stack at once, so Ok is on top. The object
		// itself is still there at 0.5 s and is gone by 1.1 s.
		Click(hide);
		Assert.True(TopIs(WindowType.Ok));
		Host.Run(0.5f);
		Assert.True(exit != null);
		Host.Run(0.6f);
		Assert.True(exit == null);
		// Escape closes the remaining Ok window. A second Escape reopens Exit, and clicking Exit
		// closes it through its HideWindowOnClick.
		Escape();
		Assert.Null(Windows.GetLastWindow());
		Escape();
		Click(Windows.GetLastWindow());
		Assert.Null(Windows.GetLastWindow());
		// ButtonRestoreProgress closes the window assigned to it, which empties the stack.
		var restore = Make<ButtonRestoreProgress>();
		open.Show();
		restore.window = Windows.GetLastWindow();
		Click(restore);
		Assert.Null(Windows.GetLastWindow());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LoadLevelButtonsRestartAndQuitThroughLoadingScreen()
	{
		// The playlist is kept across loads so the clip can be checked after quitting to the menu.
		var music = Make<PlaylistController>();
		Object.DontDestroyOnLoad(music.gameObject);
		music.clips.Add(new AudioClip("Gameplay 1", 0));
		music.clips.Add(new AudioClip("Menu", 0));
		LoadLevelOnClick restart = null, quit = null;
		Host.Scenes["Loading"] = () => Make<LoadingScreen>();
		Host.Scenes["Race"] = () =>
		{
			restart = Make<LoadLevelOnClick>("Restart");
			restart.gameObject.AddComponent<RestartLevelName>();
			quit = Make<LoadLevelOnClick>("Quit");
			quit.gameObject.AddComponent<QuitLevelName>();
			quit.delay = 0.5f;
			quit.useLoadingScreen = true;
		};
		Host.LoadNow("Race");
		// A LoadLevelOnClick with no scene name logs an error instead of loading.
		var empty = Make<LoadLevelOnClick>();
		Host.Frame();
		Click(empty);
		Host.Frame();
		Assert.Contains("Error: Scene name is empty", Debug.Logs);
		// Restart reloads Race, so the old button is destroyed and the scene factory assigns a new
		// one.
		var old = restart;
		Click(restart);
		Host.Frame();
		Assert.Equal("Race", Application.loadedLevelName);
		Assert.True(old == null && restart != null);
		Host.Frame();
		// Quit waits out its 0.5 s delay: the scene is still Race at 0.4 s and carShop after 0.6
		// s, with the playlist switched to the Menu clip.
		Click(quit);
		Host.Run(0.4f);
		Assert.Equal("Race", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("carShop", Application.loadedLevelName);
		Assert.Equal("Menu", music.CurrentPlaylistClip.name);

		// With mission data set, the same Quit button leads to LobbyNew instead of carShop.
		StartRaceButton.missionData = new MissionData();
		Host.LoadNow("Race");
		Host.Frame();
		Click(quit);
		Host.Run(0.6f);
		Assert.Equal("LobbyNew", Application.loadedLevelName);
		Assert.Equal("Menu", music.CurrentPlaylistClip.name);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void QuitTimeScalePromoAndPlatformButtons()
	{
		// timeScaleOnClick restores normal speed from 0.
		Time.timeScale = 0;
		Click(Make<timeScaleOnClick>());
		Assert.Equal(1f, Time.timeScale);
		Click(Make<ButtonFreeStuff>());
		Assert.Equal("http://freestuff.example/promo", Application.lastOpenedURL);
		// With the player on iPhone, the enabler set to IPhonePlayer is switched off while the
		// Android one stays active.
		Application.platform = RuntimePlatform.IPhonePlayer;
		var ios = Make<PlatformEnabler>();
		ios.platform = RuntimePlatform.IPhonePlayer;
		var android = Make<PlatformEnabler>();
		android.platform = RuntimePlatform.Android;
		Host.Frame();
		Assert.False(ios.gameObject.activeSelf);
		Assert.True(android.gameObject.activeSelf);
		Click(Make<ApplicationQuit>());
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void SocialButtonsUsersAndAchievementPopup()
	{
		var login = Make<SocialLoginButton>();
		// Sign-in succeeds, so a later button with hideIfLogined hides itself on its first frame.
		Social.SignInResult = true;
		Click(login);
		Assert.True(SocialPlayer.IsLogined);
		var hidden = Make<SocialLoginButton>();
		hidden.hideIfLogined = hidden.openAchievements = true;
		Host.Frame();
		Assert.False(hidden.gameObject.activeSelf);
		Click(Make<SocialOpenAchievements>());
		Click(Make<SocialOpenLeaderboards>());
		Assert.Equal((1, 1), (Social.AchievementsUIShown, Social.LeaderboardUIShown));

		// Entry called with no key gives a profile that has no key field.
		Dictionary<string, object> Entry(params string[] key) => new Dictionary<string, object> { ["profile"] = key.ToDictionary(k => "key", k => (object)k) };
		var users = new SocialUsersController();
		// Three records with one keyless one log a count of 2, so keyless users are dropped. The
		// next load logs 1, so the count is not cumulative.
		users.LoadUsers(new object[] { Entry("a"), Entry(), Entry("b") });
		Assert.Equal("Log: 2", Debug.Logs.Last());
		users.LoadUsers(new object[] { Entry("c") });
		Assert.Equal("Log: 1", Debug.Logs.Last());

		var go = new GameObject("Achievement");
		// The popup object is set up while inactive and activated last, so its start-up code sees
		// all fields already assigned.
		go.SetActive(false);
		var popup = go.AddComponent<AchievementWindow>();
		var show = popup.achievementShowable = go.AddComponent<Showable>();
		show.showGO = new GameObject("Shown");
		show.hideGO = new GameObject("Hidden");
		show.hideGO.transform.localPosition = new Vector3(0, 500, 0);
		show.disableOnHide = true;
		popup.titleLabel = Make<TextMeshProUGUI>();
		popup.descriptionLabel = Make<TextMeshProUGUI>();
		go.SetActive(true);
		AchievementWindow.Instance.ShowAchievement("Racer", "Won a race");
		// The texts are shown and the popup is still active at 2.9 s; by 3.4 s disableOnHide has
		// deactivated it.
		Host.Run(2.9f);
		Assert.Equal(("Racer", "Won a race", true), (popup.titleLabel.text, popup.descriptionLabel.text, go.activeSelf));
		Host.Run(0.5f);
		Assert.False(go.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ScreenshotOpensShareWindowWithScaledImage()
	{
		// The share window holds an image of 100 by 50.
		var window = WindowPrefab(WindowType.ScreenshotShareWindow);
		var ui = window.AddComponent<SaveScreenshotUI>();
		var image = new GameObject("Image");
		image.AddComponent<RectTransform>().sizeDelta = new Vector2(100, 50);
		image.transform.parent = window.transform;
		ui.image = image.AddComponent<RawImage>();
		Make<SaveScreenshot>();
		Make<ButtonTakeScreenshotUI>().Take();
		Host.Frame();
		var shown = Windows.GetLastWindow().GetComponent<SaveScreenshotUI>().image;
		// The captured texture is 1280 by 720, so the width is scaled by 1280/720 at a fixed
		// height: 100 becomes about 177.8 and 50 stays.
		Assert.Equal(new Vector2(100 * (1280f / 720), 50), shown.GetComponent<RectTransform>().sizeDelta);
		Assert.Equal((1280, 720), (shown.texture.width, shown.texture.height));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TipsRotateAcrossLaunchesAndWrap()
	{
		var tips = new List<string>();
		// Four launches, each a restart with a fresh Loading scene. The tips go 0, 1, 2 and then
		// wrap to 0, so the tip index persists across launches and the cycle is three long.
		for (int i = 0; i < 4; i++)
		{
			Restart();
			Host.Scenes["Loading"] = () => Make<TipsManager>().text = Make<TextMeshProUGUI>();
			Host.LoadNow("Loading");
			Host.Frame();
			tips.Add(Object.FindObjectOfType<TipsManager>().text.text);
			Host.Quit();
		}
		Assert.Equal(new[] { "Tip0", "Tip1", "Tip2", "Tip0" }.Select(Localization.Get), tips);
	}

	[Fact]
	public void LevelLockAndUserActionViews()
	{
		// shopLevel=3 in the config overrides the inspector level of 1 for a lock that names that
		// key.
		Config("shopLevel=3");
		// Each lock is built inactive so its fields are set before activation.
		LockOnLevel Lock(string key, int level)
		{
			var go = new GameObject("Lock");
			go.SetActive(false);
			var l = go.AddComponent<LockOnLevel>();
			(l.prefsLevelKey, l.neededLevel) = (key, level);
			(l.lockedGameObject, l.unlockedGameObject) = (new GameObject("L"), new GameObject("U"));
			l.button = Make<Button>();
			l.label = Make<TextMeshProUGUI>();
			go.SetActive(true);
			return l;
		}
		var byConfig = Lock("shopLevel", 1);
		var byInspector = Lock(null, 1);
		Host.Frame();
		// The config-keyed lock is locked, with a disabled button and a "Level 3 required" label;
		// the lock without a key, at level 1, is open.
		Assert.Equal((true, false, "Level 3 required"), (byConfig.Locked, byConfig.button.enabled, byConfig.label.text));
		Assert.Equal((false, true, false), (byInspector.Locked, byInspector.unlockedGameObject.activeSelf, byInspector.lockedGameObject.activeSelf));

		// One progress event goes to the first action's category, so both views should show its
		// text formatted with 1 and 1.
		UserActionsManager.Instance.RegisterEvent(UserActionsManager.UserActions[0].category, 1);
		UserActionView View() { var v = Make<UserActionView>(); v.label = Make<TextMeshProUGUI>(); return v; }
		var list = Make<UserActionViewCollection>();
		list.views.Add(View());
		var pre = new GameObject("PreRace").AddComponent<UserActionViewCollectionPreRace>();
		var view = View();
		var slide = view.gameObject.AddComponent<Showable>();
		(slide.showGO, slide.hideGO, slide.disableOnHide, slide.realTime) = (new GameObject("S"), new GameObject("H"), true, true);
		pre.views.Add(view);
		// With time stopped, the pre-race slide can only hide through realTime: it is visible at
		// 1.9 s and gone by 2.4 s.
		Time.timeScale = 0;
		Host.Frame();
		var first = UserActionsManager.UserActions[0];
		Assert.Equal(Localization.Format("UserAction" + first.category, 1, 1), list.views[0].label.text);
		Assert.Equal(list.views[0].label.text, view.label.text);
		Host.Run(1.9f);
		Assert.True(view.gameObject.activeSelf);
		Host.Run(0.5f);
		Assert.False(view.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}
}
