/*
 * Activates toShow each time this object is enabled, either at once or after delay seconds through
 * a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SetActiveObject : MonoBehaviour 
{
	public GameObject toShow;
	public bool onAwake = true;
	public float delay;

	void OnEnable(){
		if(onAwake){
			Show();
		}
	}

	void Show(){
		// Only an exact zero skips the coroutine.
		if(delay==0){
			toShow.SetActive(true);
		} else {
			StartCoroutine(ShowDelayed());
		}
	}

	IEnumerator ShowDelayed () 
	{
		yield return new WaitForSeconds(delay);
		toShow.SetActive(true);
		yield return true;
	}
}
