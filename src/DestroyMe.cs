/*
 * Destroys its own GameObject after time seconds, one by default, counted by a coroutine started
 * in Start.
 */
using System.Collections;
using UnityEngine;

public class DestroyMe : MonoBehaviour {
	public float time = 1f;
	// Use this for initialization
	void Start () {
		StartCoroutine("Destroing");
	}

	IEnumerator Destroing() {
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
	}
}
