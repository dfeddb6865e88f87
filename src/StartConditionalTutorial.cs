using System.Collections.Generic;
using UnityEngine;

// A short tutorial's steps, shown once per install: each step's name becomes a PlayerPrefs key
// when it is shown, so a stored first step means the tutorial is done.
public class StartConditionalTutorial : MonoBehaviour
{
	public List<GameObject> steps;
}
