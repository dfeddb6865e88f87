/*
 * Sets its object active or inactive on one chosen platform. Other platforms leave the object as
 * it is.
 */
using UnityEngine;

public class PlatformEnabler : MonoBehaviour 
{
	public RuntimePlatform platform;
	public bool on;

	// Use this for initialization
	void Start () {

		if (UnityExtensions.platform == platform)
		{
			gameObject.SetActive(on);
		}
	}
}
