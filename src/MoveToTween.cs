/*
 * Moves the object to the local position to with a DOTween tween and then puts it back where it
 * started. playOnce records the start position on its first run. With a positive cycleTime, stop
 * restarts the move after that delay, so it loops; otherwise stop resets the position and turns
 * off the optional mask and this object's Image.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MoveToTween : MonoBehaviour {

	public float time = 0.4f;
	public float delay;
	public bool playOnStart;
	public Mask maskToEnable;
	public Ease easing = Ease.Linear;
	public float cycleTime = -1;

	public Vector3 to;
	private Vector3 initialPos;
	Image img;

	Tweener tw;
	// Use this for initialization
	void Start () {
		img = GetComponent<Image>(); 
		if(playOnStart){
			playOnce();
		}
	}

	public void playOnce(){
		if(tw!=null){
			tw.Kill();
			// A restart kills the running tween and resets the position, so initialPos is never
			// overwritten with a position from the middle of a move.
			transform.localPosition = initialPos;
		} else {
			initialPos = transform.localPosition;
		}
		if(maskToEnable!=null){
			img.enabled = true;
			maskToEnable.enabled = true;
		}
		tw = transform.DOLocalMove(to, time).SetDelay(delay).SetEase(easing).OnComplete(stop);
	}

	public void stop(){
		if(cycleTime<=0){
			if(maskToEnable!=null){
				img.enabled = false;
				maskToEnable.enabled = false;
			}
			transform.localPosition = initialPos;
		} else {
			// The delay is overwritten permanently, so every later cycle waits cycleTime.
			delay = cycleTime;
			playOnce();
		}
	}
}
