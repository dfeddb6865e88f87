/*
 * Shows one fuel pip as empty, full or overfull and plays its appear and disappear animations.
 * SetState clamps the level to the range 0 to 2: 0 shows the empty image, and 1 or 2 shows the
 * full image tinted full or overfull. AppearPick does not set the tint and reuses the colour from
 * the last SetState.
 */
using UnityEngine;
using WellalorBOSS.UI;
using DG.Tweening;
using UnityEngine.UI;

public class FuelPickElement : MonoBehaviour
{
	public Image imgFull;
	public Image imgEmpty;
	public Color full;
	public Color overfull;
	public ScaleImageAppear appearScale;
	public AlphaCanvasAppear appearAlpha;
	int capacity;

	public void SetState(int state){

		capacity = Mathf.Clamp(state, 0, 2);

		if(capacity<1){
			// The CanvasGroup alpha is set along with enabled, so the full image needs a
			// CanvasGroup.
			imgFull.gameObject.GetComponent<CanvasGroup>().alpha = 0;
			imgFull.enabled = false;
			imgEmpty.enabled = true;
		} else {
			imgFull.gameObject.GetComponent<CanvasGroup>().alpha = 1;
			imgFull.enabled = true;
			imgEmpty.enabled = false;
		}

		if(capacity==1){
			imgFull.color = full;
		} else if(capacity==2){
			imgFull.color = overfull;
		}
	}

	public void DisappearPick(){
		imgEmpty.enabled = true;
		appearScale.PlayBack();
		appearAlpha.PlayBack();
	}
	public void AppearPick(float delay = 0){
		imgEmpty.enabled = false;
		imgFull.enabled = true;
		appearScale.PlayTo(delay);
		appearAlpha.Play(delay);
	}
}
