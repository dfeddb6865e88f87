/*
 * Offers a click handler that takes a CenteringScroll and performs no action.
 */
using UnityEngine;

public class SetScrollAreaOnClick : MonoBehaviour {
	public void SetScroollArea(CenteringScroll scrollarea){
	}
}
