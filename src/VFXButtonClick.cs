/*
 * Holds a particle effect and an OnPress handler that takes the pressed state.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class VFXButtonClick : MonoBehaviour
{
	public ParticleSystem effect;
	
	void OnPress(bool press)
	{
		if (press)
		{

		}
	}
}
