using UnityEngine;

/// <summary>
/// Logs a warning each time no camera renders this object any longer.
/// </summary>
public class Oninvisible : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	void OnBecameInvisible()
	{
		Debug.LogWarning("Invis");
	}
}
