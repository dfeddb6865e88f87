using UnityEngine;
using WellalorBOSS;

// Root component of a window prefab opened by Windows.Show.
public class Window : MonoBehaviour
{
	// Leaves the stack at once, so the window below becomes the last one, and is destroyed after
	// the delay.
	public void Hide(float delay = 0)
	{
		Windows.Remove(this);
		Destroy(gameObject, delay);
	}
}
