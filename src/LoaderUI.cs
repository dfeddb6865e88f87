/*
 * Draws a spinner whose image fill empties and refills in a loop while the object turns steadily.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoaderUI : MonoBehaviour
{
	public Vector3 rotationAxis;
	public float cycleDuration = 1.5f;
	
	private Image graphics;

    private void Awake()
	{
		graphics = gameObject.GetComponent<Image>();
		// Starting at false means the first flip in CircleOn makes it true. Each half cycle
		// reverses the fill direction, so the arc is drained from one end and regrown from the
		// other.
		graphics.fillClockwise = false;

		this.CircleOn();
	}

    private void CircleOn()
	{
		this.graphics.fillClockwise = !this.graphics.fillClockwise;
		// Each tween's completion starts the other, so the loop runs for as long as the tweens
		// keep completing.
		this.graphics.DOFillAmount(0, this.cycleDuration).SetEase(Ease.Linear).OnComplete(() => this.CircleOff());
	}

	private void CircleOff()
	{
		this.graphics.fillClockwise = !this.graphics.fillClockwise;
		this.graphics.DOFillAmount(1f, this.cycleDuration).SetEase(Ease.Linear).OnComplete(() => this.CircleOn());
	}

    private void Update()
	{
		// rotationAxis is in degrees per second on each axis.
		transform.Rotate(this.rotationAxis * Time.deltaTime);
	}
}
