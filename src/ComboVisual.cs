/*
 * Shows the near-miss combo as a draining bar. OnCombo fills the slider to 1 and shows the canvas,
 * and Update drains it each frame. When the bar empties during a combo, Update asks ComboManager
 * to break the combo and hides the bar. It stops listening to ComboManager once the race finishes
 * or is aborted, and on destroy.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;

public class ComboVisual : MonoBehaviour
{
	public static ComboVisual instance;
	public Slider slider;
	public float speed = 5f;
	float _speed = 5f;
	
	public TextMeshProUGUI label;

	public CanvasGroup canvas;
	
	float fill;
	
	bool combo = false;
	
	void Start()
	{
		instance = this;
		_speed = speed;

		var race = DataModel.RaceManager.CurrentRace;
		if(race != null)
        {
			race.RaceStatusChanged += OnRaceComplete;
		}
		ComboManager.getInstance().OnNMComboAppear += OnCombo;
		ComboManager.getInstance().OnNMComboBreak += OnBreak;
		BreakCombo(0);
	}
    public void SetCombo(int power)
    {
        combo = true;
        fill = 1f;
        // power/10 is integer division. With speed 5, levels 1 to 9 drain at 5 per second (0.2 s
        // from full) and levels 10 to 19 at 10 per second (0.1 s).
        _speed = speed*(1+ power/10);
		canvas.alpha = 1f;


        label.text = Localization.Get("ComboKey").ToUpper() + " x" + power + "!";
    }

	public void BreakCombo(int power)
	{
		fill = 0;
		combo = false;
		canvas.alpha = 0f;
	}

	void Update()
	{
		if(fill > 0)
		{
			fill -= _speed * Time.deltaTime;
			slider.value = fill;
		}
		else if(combo)
		{
			ComboManager.getInstance().breakNearMissCombo();
			BreakCombo(0);
		}
	}

	public void OnCombo( int level )
	{
		SetCombo(level);
	}
    public void OnBreak(int level)
	{
		BreakCombo(level);
	}

	void OnRaceComplete( Race race )
	{
		if(race.Status == RaceState.Finished || race.Status == RaceState.Aborted)
        {
			ComboManager.getInstance().OnNMComboAppear -= OnCombo;
			ComboManager.getInstance().OnNMComboBreak -= OnBreak;
		}
	}

	void OnDestroy()
	{
		var race = DataModel.RaceManager.CurrentRace;
		if(race != null)
			race.RaceStatusChanged -= OnRaceComplete;
		ComboManager.getInstance().OnNMComboAppear -= OnCombo;
		ComboManager.getInstance().OnNMComboBreak -= OnBreak;
	}
}
