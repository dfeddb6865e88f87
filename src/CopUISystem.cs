/*
 * Shows the cop meter as three images (empty, a filling bar and full), driven by an accumulated
 * progress value. AddCopProgress adds each delta and tweens the bar toward the new value. Reaching
 * 1 switches to the full image and raises onCopAppears, and resetProgress, which the dead cop
 * calls before destroying itself, restores the empty state.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CopUISystem : InstanceBehaviour
{
	public Image empty;
	public Image progress;
	public Image full;
	
	private float copProgress;
	
	private void Start()
	{
		copProgress = 0f;
		progress.fillAmount = 0f;
	}

	public void resetProgress()
	{
		copProgress = 0f;
		progress.fillAmount = 0f;
		
		empty.gameObject.SetActive(true);
		progress.gameObject.SetActive(false);
		full.gameObject.SetActive(false);
	}
	
	public void AddCopProgress(float delta)
	{
		copProgress += delta;

		if(copProgress > 0f && copProgress < 1f) {
			if(!progress.gameObject.activeSelf) {
				progress.gameObject.SetActive(true);
			}
			DOTween.To(()=>progress.fillAmount, x => progress.fillAmount = x, copProgress, 0.5f);
		}else
		if(copProgress <= 0f) {
			progress.gameObject.SetActive(false);
		}else
		if(copProgress >= 1f) {
			// To enable empty / full ui
			if(!full.gameObject.activeSelf) {
				// This branch runs only while the full image is hidden, so onCopAppears fires once
				// per fill; later deltas above 1 do nothing until a reset.
				progress.gameObject.SetActive(false);
				empty.gameObject.SetActive(false);
				
				full.gameObject.SetActive(true);
				SystemExtensions.CallCallback(onCopAppears);
			}
		}
		
	}

	public Action onCopAppears;
}
