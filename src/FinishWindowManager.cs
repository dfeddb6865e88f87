/*
 * Fills and animates the end-of-race results window. The static Show opens the window, sets the
 * win or crash caption, and pays any mission prize. Start then copies every race statistic and its
 * money value into labels. It also runs a decorative progress bar whose completion reveals the
 * video button for doubling cash. While that happens, the final cash total counts up from zero.
 * Every tween uses SetUpdate(true), so the animations run even when the game's time scale is
 * stopped.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using DG.Tweening;
using WellalorBOSS;
using System;

public class FinishWindowManager : MonoBehaviour
{
	public TextMeshProUGUI distanceValue;
	public TextMeshProUGUI nearMissesValue;
	public TextMeshProUGUI maxcomboValue;
	public TextMeshProUGUI opposingLaneValue;
	public TextMeshProUGUI scoresValue;	
	public TextMeshProUGUI copCountValue;

	public TextMeshProUGUI copCountMoney;
	public TextMeshProUGUI distanceGold;
	public TextMeshProUGUI nearMissesGold;
	public TextMeshProUGUI maxcomboGold;
	public TextMeshProUGUI opposingLaneGold;
	public TextMeshProUGUI carBonus;
	public TextMeshProUGUI carBonusGold;
	public TextMeshProUGUI boosterBonus;
	public TextMeshProUGUI boosterBonusGold;

	public Slider fakeSlider;
	public TextMeshProUGUI finalCashValue;

	public GameObject	cashX2Button;

	public TextMeshProUGUI caption;
	public GameObject restartGO;

	public GameObject passedGO;
	public TextMeshProUGUI missionMoney;

	public StartConditionalTutorial startConditionalTutorial;

	public GameObject quitButton;

	private bool tutorialFinished;

	public UnityEvent onProgressBarFinish;

	public static void Show(bool win)
	{
		// The restart button shows only after a crash. A mission prize is paid only on a win while
		// a mission is set, and the race's elapsed time is stored as that mission's record.
		FinishWindowManager wnd = Windows.Show(WindowType.FinishGame).GetComponentInChildren<FinishWindowManager>();
		wnd.caption.text = win ? Localization.Get("WinKey") : Localization.Get("CrashedKey");
		wnd.restartGO.SetActive(!win);
		// Win mission
		if (win && StartRaceButton.missionData != null)
		{
			var missionData = StartRaceButton.missionData;
			wnd.passedGO.SetActive(true);
			var missionPrize = missionData.Prize;
			DataModel.PlayerInfo.Gold += missionPrize;
			wnd.missionMoney.text = missionPrize.ToString();
			var race = DataModel.RaceManager.CurrentRace;
			StartRaceButton.missionData.Record = race.RaceTimer.ElapsedTime;
		}
		else
		{
			wnd.passedGO.SetActive(false);
		}
	}

	void Awake()
	{
		// The tutorial counts as finished when PlayerPrefs holds a key named after its first step.
		// The steps array must not be empty, or indexing it throws.
		var firstStep = startConditionalTutorial.steps[0];
		string stepName = firstStep.name;
		tutorialFinished = PlayerPrefs.HasKey(stepName);
	}

	void Start()
	{
		Race race = DataModel.RaceManager.CurrentRace;
		float carBonus = race.car.CarBonus;

		distanceValue.text = race.Distance.ToString("F2") + " km";
		distanceGold.text = race.DistanceMoney.ToString();
		nearMissesValue.text = "x" + race.nearMissCombos;
		copCountValue.text= "x" + race.copKills;
		nearMissesGold.text = race.NearMissMoney.ToString();
		maxcomboValue.text =  Localization.Get("ComboKey") + " x" + race.maxCombo;
		maxcomboGold.text = race.MaxComboMoney.ToString();
		opposingLaneValue.text = race.TimeOnLane.ToString("F2") + " " + Localization.Get("SecShortKey");
		opposingLaneGold.text = race.TimeOnLaneMoney.ToString();
		scoresValue.text = (int)race.PointsWithBonus + " " + Localization.Get("PointsKey");
		// A points bonus above 1 is shown as "(x2)" whatever its exact value.
		if (race.PointsBonus > 1)
		{
			scoresValue.text += "(x2)"; 
		}

		this.carBonus.text = race.carBonus.ToString() + "%";
		// The cast truncates pureGold before it is scaled, so the label can show a fraction. For
		// example, pureGold 1000 with carBonus 15 gives 1000 * 0.15 = 150.
		this.carBonusGold.text = ((int)race.pureGold * (race.carBonus / 100f)).ToString();
		this.copCountMoney.text = (race.copKills * WellalorConfig.Get<int>("copKillMoney", 250)).ToString();

		// The booster row shows pureGold as its amount, which matches a doubling where the extra
		// equals the base.
		if (race.GoldBonus > 1)
		{
			boosterBonus.text = Localization.Format("BoosterValueKey", "x2");
			boosterBonusGold.text = race.pureGold.ToString();
		}
		else
		{
			boosterBonus.text = Localization.Get("NoBoosterKey");
		}

		fakeSlider.value = 0.1f;
		// The slider stops at a random point between 0.2 and 0.9, taking 1.8 seconds after a 0.3
		// second delay. When it finishes, it calls SliderComplete.
		fakeSlider.DOValue(UnityEngine.Random.Range(0.2f, 0.9f), 1.8f, false).SetUpdate(true).SetEase(Ease.Linear).SetDelay(0.3f).OnComplete(() => SliderComplete() );
		
		this.finalCashValue.text = "0";
		// The final cash label starts counting after 2 seconds, so it begins about when the slider
		// ends.
		DOTween.To (()=> 0, x => this.finalCashValue.text = x.ToString (), (int)race.Gold, 2).SetDelay(2).SetUpdate(true);
	}
	
	/// <summary>
	/// The double-cash button appears only if a video can be shown now. The UnityEvent then lets
	/// scene objects react to the bar finishing.
	/// </summary>
	public void SliderComplete() {

		cashX2Button.SetActive(VideoManager.CanShowVideo()); // videobutton show if ads are available

		onProgressBarFinish.Invoke();
	}

	public void ShowVideoX2()
	{
		VideoManager.ShowVideo((result) =>
		{
			if (result == ShowResult.Finished)
			{
				X2Money();
			}
		});
	}

	/// <summary>
	/// Hides the button so the reward cannot be claimed twice, then pays race.Gold a second time.
	/// For example, with Gold 300 the player gains another 300 and the label counts from 300 to
	/// 600.
	/// </summary>
	private void X2Money()
	{
		cashX2Button.SetActive(false);

		var race = DataModel.RaceManager.CurrentRace;
		var extraMoney = race.Gold;

		Debug.Log("race.Gold x2 " + race.Gold);

		DataModel.PlayerInfo.Gold += extraMoney;

		int from = (int)extraMoney;
		
		DOTween.To(() => from, x => finalCashValue.text = x.ToString(), (int)extraMoney * 2, 1).SetUpdate (true);
	}
}
