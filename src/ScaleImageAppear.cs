using UnityEngine;

namespace WellalorBOSS.UI
{
	// Grows the object from zero to its scene scale, and shrinks it back on PlayBack.
	public class ScaleImageAppear : BaseUIEffect
	{
		Vector3 shownScale;
		bool scaleKnown;

		public void PlayTo(float delay)
		{
			Play(delay);
		}

		protected override void Apply(float value)
		{
			// The scale set in the scene is the shown size; it is read before the first change.
			if (!scaleKnown)
			{
				shownScale = transform.localScale;
				scaleKnown = true;
			}
			transform.localScale = shownScale * value;
		}
	}
}
