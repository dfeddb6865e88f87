using UnityEngine;

namespace WellalorBOSS.UI
{
	// Fades the object's CanvasGroup in on Play and out on PlayBack.
	public class AlphaCanvasAppear : BaseUIEffect
	{
		CanvasGroup group;

		protected override void Apply(float value)
		{
			if (group == null) group = GetComponent<CanvasGroup>();
			group.alpha = value;
		}
	}
}
