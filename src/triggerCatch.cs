using UnityEngine;

public class triggerCatch: MonoBehaviour {
// Use this for initialization
void Start () {
	
}
	
/// <summary>
/// Logs the name of every collider entering this trigger.
/// </summary>
void OnTriggerEnter(Collider other) {
		
	Debug.LogWarning("trig! " + other.gameObject.name);	

	}
}
