using System.Collections.Generic;
using UnityEngine;

// A short tutorial of steps shown one after another, only once per install: each step's name
// becomes a PlayerPrefs key when it is shown, so a stored first step means the tutorial is done.
public class StartConditionalTutorial : MonoBehaviour
{
	public List<GameObject> steps;

	int current = -1;

	public void StartTutorial()
	{
		if (PlayerPrefs.HasKey(steps[0].name))
			return;
		ShowStep(0);
	}

	// Hides the current step and shows the next; after the last one nothing is shown.
	public void NextStep()
	{
		ShowStep(current + 1);
	}

	void ShowStep(int index)
	{
		if (current >= 0 && current < steps.Count)
			steps[current].SetActive(false);
		current = index;
		if (current >= steps.Count)
			return;
		steps[current].SetActive(true);
		PlayerPrefs.SetInt(steps[current].name, 1);
	}
}
