using UnityEngine;

// A component reachable through InstancePool.Get<T>() while it lives.
public class InstanceBehaviour : MonoBehaviour
{
	protected virtual void Awake()
	{
		InstancePool.Register(this);
	}

	public virtual void OnDestroy()
	{
		InstancePool.Unregister(this);
	}
}
