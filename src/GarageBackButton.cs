/*
 * Handles a back action. If no toHide panel is showing and a scene name is set, the scene is
 * loaded; otherwise every toHide panel is hidden and every toShow panel is shown. HideAll uses the
 * pooled instance, so other code can reset the panels without holding a reference.
 */
using DG.Tweening;
using WellalorBOSS;
using SharedAssets.Scripts.SocialShare;
using UnityEngine;
using WellalorBOSS.UI;
using System;

public class GarageBackButton : InstanceBehaviour 
{
	public Showable[] toShow;
	public Showable[] toHide;

	public string sceneToLoadIfAllIsHidden;

	public GUI_CameraStateSwitcher switcher;
	// Use this for initialization
	void Start () {
	}

	public static void HideAll(){
		InstancePool.Get<GarageBackButton>().HideAllElements();
	}

	public void Click(){
		bool nothingToHide = true;
		foreach(Showable s in toHide){
			if(s.showed){
				nothingToHide = false;
			}
		}
		
		if(nothingToHide && !String.IsNullOrEmpty(sceneToLoadIfAllIsHidden)){
			Application.LoadLevel(sceneToLoadIfAllIsHidden);
		} else {
			// This goes through InstancePool, so it acts on the pooled instance rather than
			// necessarily on this one.
			HideAll();
		}
	}

	public void HideAllElements(){
		
		if(toHide!=null && toHide.Length>0){
			foreach(Showable s in toHide){
				s.Hide();
			}
		}
		
		if(toShow!=null && toShow.Length>0){
			foreach(Showable s in toShow){
				s.Show();
			}
		}
	}
}
