/*
 * Shows a pop-up with an achievement title and description, then hides it again after a delay
 * passed to WaitAndCall. The static Instance is set in Awake, so only the most recently awakened
 * window is reachable through it.
 */
using TMPro;
using UnityEngine;

public class AchievementWindow : MonoBehaviourExt
{
	public Showable achievementShowable;
	public TextMeshProUGUI titleLabel;
	public TextMeshProUGUI descriptionLabel;

	public static AchievementWindow Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// A null or empty argument leaves that label's current text in place, so the pop-up may show
	/// text from an earlier call.
	/// </summary>
	public void ShowAchievement(string title, string description)
	{
		if (!string.IsNullOrEmpty(title))
		{
			titleLabel.text = title;
		}
		if (!string.IsNullOrEmpty(description))
		{
			descriptionLabel.text = description;
		}

		achievementShowable.Show();

		WaitAndCall(3, () => achievementShowable.Hide());
	}

	[ContextMenu("Test")]
	void Test()
	{
		// Passing nulls shows the pop-up with whatever text the labels already hold.
		ShowAchievement(null, null);
	}
}
