using UnityEngine;
using UnityEngine.UI;

namespace SharedAssets.Scripts.SocialShare
{
	// Part of the screenshot share window: the image that shows the taken screenshot.
	public class SaveScreenshotUI : MonoBehaviour
	{
		public RawImage image;
	}
}
