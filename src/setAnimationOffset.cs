/*
 * Copies the animated object's local offset from its starting position, scaled by amplitude, onto
 * the subject's last position each LateUpdate, so the animation acts as camera shake.
 * PlayerControl sets amplitude from speed through the static instance.
 */
using UnityEngine;

public class setAnimationOffset : MonoBehaviour {

	public static setAnimationOffset instance;

	public CamSmoothFollow subject;
	
	public float amplitude = 1f;
	public float speed = 1f;
	public string animationName;

	AnimationState animationState;
	
	Vector3 initialPosition;

	// Use this for initialization
	void Start () {
	
		instance = this;
		
		initialPosition = transform.localPosition;
		
		animationState = animation[animationName];
		animationState.speed = speed;
	}

	void LateUpdate()
	{
			Vector3 deltaPos = -(initialPosition - transform.localPosition) * amplitude;
			subject.transform.localPosition = subject.myLastPos + deltaPos;
	}

	public void SetSpeed(float _speed)
	{
		animationState.speed = _speed;
	}
}
