using UnityEngine;

public class CheckUp : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// The notice is hidden once SettingsUp has stored consent under this key.
		if(PlayerPrefs.GetInt("GRPDUsed",0)==1){
			gameObject.SetActive(false);
		}
	}
	

}
