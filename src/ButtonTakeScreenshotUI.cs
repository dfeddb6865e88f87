/*
 * Takes a screenshot through the pooled SaveScreenshot and, in its callback, opens the screenshot
 * share window and shows the captured texture in its image.
 */
using DG.Tweening;
using WellalorBOSS;
using SharedAssets.Scripts.SocialShare;
using UnityEngine;
using WellalorBOSS.UI;

public class ButtonTakeScreenshotUI: MonoBehaviour
{
	public void Take()
	{
		InstancePool.Get<SaveScreenshot>().TakeScreenshot(delegate ( Texture texture) {
			Window w = Windows.Show(WindowType.ScreenshotShareWindow);
			SaveScreenshotUI ss = w.GetComponent<SaveScreenshotUI>();
			float aspect = (float)texture.width / (float)texture.height;
			// Only the width is scaled by the aspect: a 1920x1080 shot gives about 1.78, so a
			// width of 100 becomes about 178 and the height stays the same.
			ss.image.GetComponent<RectTransform>().sizeDelta = new Vector2(ss.image.GetComponent<RectTransform>().sizeDelta.x*aspect, ss.image.GetComponent<RectTransform>().sizeDelta.y);
			ss.image.texture = texture;
		});
	}

}
