/*
 * On click, hides every toHide panel and shows every toShow panel, but only when toShow is
 * non-empty.
 */
using UnityEngine;
using DG.Tweening;

public class ShowHideButton : MonoBehaviour {

	public Showable[] toShow;
	public Showable[] toHide;
	public GarageBackButton back;

	public void _Click(){
		if(toShow!=null && toShow.Length>0){
			foreach(Showable s in toHide){
				s.Hide();
			}
			foreach(Showable s in toShow){
				s.Show();
			}
		}

	}
}
