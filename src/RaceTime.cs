/*
 * Counts a race timer down with a DOTween tween that moves secondsLeft linearly to zero, then
 * raises timeOut.
 */
using DG.Tweening;
using System;

public class RaceTime {


	#region Fields
	public float time;
	public float secondsLeft;

	private Tweener tw;
	#endregion Fields

	#region Events
	public event Action timeOut;
	#endregion Events

	#region Constructors
	public RaceTime(float _time) {
		secondsLeft = _time;
		time = _time;
	}
	#endregion Constructors

	#region Public Methods
	/// <summary>
	/// returns the elapsed time in seconds
	/// </summary>
	public float ElapsedTime { get { return time - secondsLeft; } }

	public void StartTimer() {
		// Tweens from the current secondsLeft to 0 over the full time; with time 60, secondsLeft
		// falls by one each second.
		tw = DOTween.To(() => secondsLeft, x => secondsLeft = x, 0, time).SetEase(Ease.Linear).OnComplete(OnComplete);
	}

	public void KillTimer() {
		if (tw != null) tw.Kill();
	}

	public void StartTimer(float _time) {
		// Kills any running tween first, then runs from the current secondsLeft to 0 over _time,
		// so a stopped countdown continues from where it stood.
		if (tw != null) tw.Kill();
		tw = DOTween.To(() => secondsLeft, x => secondsLeft = x, 0, _time).SetEase(Ease.Linear).OnComplete(OnComplete);
	}

	public void OnComplete() {
		timeOut.CallCallback();
	}
	#endregion Public Methods
}
