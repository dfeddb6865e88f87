using DG.Tweening;
using UnityEngine;

namespace WellalorBOSS.UI
{
	// Shows and hides its object by tweening a progress from 0 (hidden) to 1 (shown); subclasses
	// decide what the progress drives. Unscaled time, so it also runs in paused windows.
	public abstract class BaseUIEffect : MonoBehaviour
	{
		public float duration = 0.3f;
		public Ease ease = Ease.OutQuad;

		float progress = 1;
		Tweener tw;

		public void Play()
		{
			Play(0);
		}

		// Starts hidden and appears after the delay.
		public void Play(float delay)
		{
			TweenTo(0, 1, delay);
		}

		// Goes back to hidden from wherever it is now.
		public void PlayBack()
		{
			TweenTo(progress, 0, 0);
		}

		void TweenTo(float from, float to, float delay)
		{
			if (tw != null) tw.Kill();
			SetProgress(from);
			tw = DOTween.To(() => progress, SetProgress, to, duration).SetDelay(delay).SetEase(ease).SetUpdate(true);
		}

		void SetProgress(float value)
		{
			progress = value;
			Apply(value);
		}

		protected abstract void Apply(float value);
	}
}
