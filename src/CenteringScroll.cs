/*
 * Scrolls a ScrollRect so that a given item lines up with the centre of a mask rect, with clamping
 * at both ends. CenterOnItem maps the centres of the item and the mask into the scroll rect's
 * local space and shifts the content by their difference on the enabled axes. It then snaps x to
 * the start or the end when the item sits near either edge of the layout. With force the content
 * jumps there; otherwise DOTween animates it after delay. Awake must run first to cache the
 * transforms.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class CenteringScroll : MonoBehaviour {

	public ScrollRect mScrollRect;
	
	public RectTransform _MaskTransform;
	public RectTransform _LayoutTransform;
	
	public RectTransform _target;
	
	public float animTime = 0.5f;
	public Ease easeType = Ease.InOutSine;
	public float delay; 
	public bool force;

	private RectTransform mScrollTransform;
	private RectTransform mContent;

	
	void Awake(){
		mScrollTransform = mScrollRect.transform as RectTransform;
		mContent = mScrollRect.content;

	}
	
	[ContextMenu("Test")]
	public void test() 
	{
		CenterOnItem(_target);
	}
	
	public void CenterOnItem(RectTransform target) 
	{

		// Item is here

		var itemCenterPos = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(target));
		
		// But must be here
		var targetPos = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(_MaskTransform));
		
		// So it has to move this distance
		var difference = targetPos - itemCenterPos;


		difference.z = 0f;
		
		if (!mScrollRect.horizontal)
			difference.x = 0f;
		
		if (!mScrollRect.vertical)
			difference.y = 0f;
		
		// So the content panel needs to be at
		var newNormalizedPos = mContent.anchoredPosition3D + difference;


		// With a mask 400 wide and a layout 1000 wide, an item x below 200 pins the content x to
		// 0, and an item x above 765 pins it to -600.
		if(target.anchoredPosition.x<_MaskTransform.rect.width/2){
			newNormalizedPos.x = 0;
		} else if(target.anchoredPosition.x>_LayoutTransform.rect.width-_MaskTransform.rect.width/2-35){
			newNormalizedPos.x = -(_LayoutTransform.rect.width-_MaskTransform.rect.width);
		}
		
		if(force){
			mContent.anchoredPosition3D = newNormalizedPos;
		} else {
			// The tween writes anchoredPosition, so only the x and y of the target are used.
			DOTween.
			To(()=>(Vector3)mContent.anchoredPosition, x=>mContent.anchoredPosition = (Vector2)x, newNormalizedPos, animTime)
				.SetEase(easeType).SetDelay(delay);
			
		}
	}

	/// <summary>
	/// The pivot offset moves the point to the rect centre: pivot (0,1) with size 100x40 gives an
	/// offset of (50,-20).
	/// </summary>
	private Vector3 GetWidgetWorldPoint(RectTransform target) 
	{
		//pivot position + item size has to be included
		var pivotOffset = new Vector3(
			(0.5f - target.pivot.x) * target.rect.size.x,
			(0.5f - target.pivot.y) * target.rect.size.y,
			0f);
		var localPosition = target.localPosition + pivotOffset;
		return target.parent.TransformPoint(localPosition);
	}
	
	private Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint) 
	{
		return target.InverseTransformPoint(worldPoint);
	}
}
