/*
 * Sets the GRPDUsed flag, which CheckUp reads, and shows the banner while on StartMenu.
 */
using UnityEngine;

public class SettingsUp : MonoBehaviour {

	public void SetDataRead(){
		PlayerPrefs.SetInt("GRPDUsed",1);
		if(Application.loadedLevelName == "StartMenu"){
			BannerAds.ShowBannerWithChecks();
		}
	}
}
