/*
 * Runs a countdown revive button. StartTimer drains the slider over time seconds; if it runs out,
 * the delivery state is cleared, the button is hidden and onComplete fires. A click pauses the
 * countdown and revives either through a video or through ReviveCar for the reason. Success kills
 * the countdown, while a failed or skipped video, or missing gold, resumes it.
 */
using DG.Tweening;
using WellalorBOSS;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class reviveButtonTime : MonoBehaviour {
	
	public ReviveReason reason;
	
	public float time = 30;
	public Image slider;
	public UnityEvent onComplete;
	
	Tweener tw;

	private void OnTap()
	{
		if(tw != null) {
			tw.Pause();
		}
		
		if(reason == ReviveReason.Video)
		{
			VideoManager.ShowVideo(delegate(ShowResult result) {
				
				if (result == ShowResult.Finished)
				{
					ReviveForReason();
					
					if(tw != null) {
						tw.Kill();
					}
				}else
				if(result == ShowResult.Failed || result == ShowResult.Skipped)
				{
					if(tw != null) {
						tw.Play();
					}
				}
			});
		}else
		{
			ReviveStatus status = GamePlayManager.instance.ReviveCar(reason);
			if(status == ReviveStatus.NoGold)
			{
				if(tw != null) {
					tw.Play();
				}
				Windows.Show (WindowType.NotEnoughMoney);
			} else 
			if(status == ReviveStatus.OK)
			{
				if(tw != null) {
					tw.Kill();
				}
			}
		}
	}
	
	void ReviveForReason()
	{
		GamePlayManager.instance.ReviveCar(reason);
	}
	
	public void OnClick()
	{
		OnTap();
	}

	public void StartTimer() {
		if(tw != null) {
			tw.Kill();
		}

		slider.fillAmount = 1f;

		// SetUpdate(true) keeps the countdown running even when timeScale pauses the game.
		tw = slider.DOFillAmount(0, time).SetUpdate(true).SetEase(Ease.Linear).OnComplete(OnTimeOut);
	}

	public void OnTimeOut() {
		DataModel.deliveringStuff = 0;
		if(DataModel.pickDelivery != null)
		{
			DataModel.pickDelivery = null;
		}

		gameObject.SetActive(false);
		onComplete.Invoke();
	}

	public void StopTimer() {
		if(tw != null) {
			tw.Kill();
		}

		slider.fillAmount = 1f;
	}
}
