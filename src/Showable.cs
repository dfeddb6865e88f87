/*
 * Slides this object's transform between the local positions of two marker objects, showGO and
 * hideGO, using DOTween. Every move first kills the tween held in tw, so a new Show or Hide
 * replaces one still running. With disableOnHide set, Show activates the object before moving,
 * hide tweens deactivate it only on completion, and Start deactivates it when it begins hidden.
 * The showed flag changes as soon as a move is requested, so Switch and SetState follow the last
 * request rather than the finished animation.
 */
using UnityEngine;
using DG.Tweening;

public class Showable : MonoBehaviour {
	public GameObject hideGO;
	public GameObject showGO;
	public float hideDelay;
	public float showDelay;
	public bool disableOnHide;
    public bool realTime;

	public bool showed = true;

	public Ease easeType = Ease.InOutSine;
	public float time = 0.3f;
	public bool horizontal = true;
	public bool vertical = true;


	/// <summary>
	/// The single current move, shared by every method, so killing it stops whichever move was
	/// started last.
	/// </summary>
	Tweener tw;

	[ContextMenu("Show")]
	public virtual void Show () {
		if (tw != null) {
            tw.Kill();
		}
		if (disableOnHide) {
			gameObject.SetActive (true);
		}
		// Both flags move all three local coordinates, horizontal alone moves only X, and any
		// other case moves only Y, even when both flags are false.
		if (vertical&&horizontal) {
            // SetUpdate(true) runs the tween on unscaled time, so it still plays while
            // Time.timeScale is zero.
            tw = transform.DOLocalMove(showGO.transform.localPosition, time).SetEase (easeType).SetDelay (showDelay).SetUpdate(realTime);
		} else {
			if (horizontal) {
                tw = transform.DOLocalMoveX(showGO.transform.localPosition.x, time).SetEase (easeType).SetDelay (showDelay).SetUpdate(realTime);
			} else {
                tw = transform.DOLocalMoveY(showGO.transform.localPosition.y, time).SetEase(easeType).SetDelay(showDelay).SetUpdate(realTime);
			}
		}
		showed = true;
	}

	public virtual void Show(float _time, Ease _easing) {
		if (tw != null) {
            tw.Kill();
		}
		if (disableOnHide) {
			gameObject.SetActive (true);
		}
		if (vertical&&horizontal) {
            tw = transform.DOLocalMove(showGO.transform.localPosition, _time).SetEase(_easing).SetDelay(showDelay);
		} else {
			if (horizontal) {
                tw = transform.DOLocalMoveX(showGO.transform.localPosition.x, _time).SetEase(_easing).SetDelay(showDelay);
			} else {
                tw = transform.DOLocalMoveY(showGO.transform.localPosition.y, _time).SetEase(_easing).SetDelay(showDelay);
			}
		}
		showed = true;
	}

	public virtual void Hide(float _time, Ease _easing) {
		if (tw != null) {
            tw.Kill();
		}
		if (vertical&&horizontal) {
            // OnHide is hooked to completion; a Kill from a later Show or Hide drops the callback,
            // so the object is not deactivated mid-show.
            tw = transform.DOLocalMove(hideGO.transform.localPosition, _time).SetEase(_easing).SetDelay(hideDelay).OnComplete(OnHide);
		} else {
            if (horizontal)
            {
                tw = transform.DOLocalMoveX(hideGO.transform.localPosition.x, _time).SetEase(_easing).SetDelay(hideDelay).OnComplete(OnHide);
            }
            else {
                tw = transform.DOLocalMoveY(hideGO.transform.localPosition.y, _time).SetEase(_easing).SetDelay(hideDelay).OnComplete(OnHide);
            }
		}
		showed = false;
	}

	[ContextMenu("Hide")]
	public virtual void Hide () {
		if (tw != null) {
            tw.Kill();
		}
		if (vertical&&horizontal) {
            tw = transform.DOLocalMove(hideGO.transform.localPosition, time).SetEase(easeType).SetDelay(hideDelay).OnComplete(OnHide).SetUpdate(realTime);
		} else {
			if (horizontal) {
                tw = transform.DOLocalMoveX(hideGO.transform.localPosition.x, time).SetEase(easeType).SetDelay(hideDelay).OnComplete(OnHide).SetUpdate(realTime);
			} else {
                tw = transform.DOLocalMoveY(hideGO.transform.localPosition.y, time).SetEase(easeType).SetDelay(hideDelay).OnComplete(OnHide).SetUpdate(realTime);
			}
		}
		showed = false;
	}

	void OnHide() {
		if (disableOnHide) {
            gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Kills any running move first so it cannot keep pulling the object after the jump, then snaps
	/// to the hidden position with no delay.
	/// </summary>
	public virtual void HideImmediate() {
		if (tw != null) {
            tw.Kill();
		}
		if (disableOnHide) {
			gameObject.SetActive (false);
		}

		if (vertical&&horizontal) {
			transform.localPosition = hideGO.transform.localPosition;
		} else {
			if (horizontal) {
				transform.localPosition = new Vector3(hideGO.transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
			} else {
				transform.localPosition = new Vector3(transform.localPosition.x, hideGO.transform.localPosition.y, transform.localPosition.z);
			}
		}
		showed = false;
	}

	void Start() {
		if (disableOnHide&&!showed) {
			gameObject.SetActive (false);
		}
	}

	public void SetState(bool newState) {
		if (newState) {
			Show ();
		} else {
			Hide ();
		}
	}

	/// <summary>
	/// Decides from the requested state, so two quick calls hide and then show again even while a
	/// tween is still running.
	/// </summary>
	public void Switch() {
		if (showed) {
			Hide ();
		} else {
			Show ();
		}
	}
}
