using UnityEngine;

/// <summary>
/// Empty marker component.
/// </summary>
public class NotEverLogined : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
