using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Shows one level task: its caption with the count done, and a progress bar.
public class UserActionView : MonoBehaviour
{
	public TextMeshProUGUI label;
	public Slider progress;

	public void Init(UserAction action)
	{
		if (label != null)
			label.text = Localization.Format("UserAction" + action.category, (int)action.progress, (int)action.target);
		if (progress != null)
			progress.value = action.Fraction;
	}
}
