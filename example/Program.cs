using System;
using TMPro;
using UnityEngine;

// Plays the engine's part for the first scene: builds StartMenu as its scene file would,
// loads it, runs a few frames, prints the wallet labels and quits (which saves the prefs).
static class Program
{
	static void Main()
	{
		Host.Scenes["StartMenu"] = () => {
			new GameObject("GameStart").AddComponent<GameStart>();
			var wallet = new GameObject("Wallet");
			wallet.SetActive(false);
			var observer = wallet.AddComponent<MoneyObserver>();
			observer.cashLabel = new GameObject("Gold").AddComponent<TextMeshProUGUI>();
			observer.premiumLabel = new GameObject("Premium").AddComponent<TextMeshProUGUI>();
			wallet.SetActive(true);
		};
		Host.LoadNow("StartMenu");
		Host.Run(0.5f);
		var labels = UnityEngine.Object.FindObjectOfType<MoneyObserver>();
		Console.WriteLine("Gold: " + labels.cashLabel.text);
		Console.WriteLine("Premium: " + labels.premiumLabel.text);
		Host.Quit();
	}
}
