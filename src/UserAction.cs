using System;
using UnityEngine;

// One task of the current level: do `target` actions of a category.
[Serializable]
public class UserAction
{
	public UserActionCategory category;
	public float target;
	public float progress;

	public bool IsDone
	{
		get { return progress >= target; }
	}

	// Done part, 0..1.
	public float Fraction
	{
		get { return target > 0 ? Mathf.Clamp01(progress / target) : 1f; }
	}
}
