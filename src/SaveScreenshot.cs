using System;
using System.Collections;
using UnityEngine;

namespace SharedAssets.Scripts.SocialShare
{
	// Takes a picture of the screen for sharing.
	public class SaveScreenshot : InstanceBehaviour
	{
		public void TakeScreenshot(Action<Texture> done)
		{
			StartCoroutine(Capture(done));
		}

		// The screen can be read only once the frame is rendered.
		IEnumerator Capture(Action<Texture> done)
		{
			yield return new WaitForEndOfFrame();
			var texture = new Texture2D(Screen.width, Screen.height);
			done(texture);
		}
	}
}
