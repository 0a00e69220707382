using UnityEngine;

/// <summary>
/// Base of the components that make one kind of object on request.
/// </summary>
public abstract class Spawner<T> : MonoBehaviour where T : Component
{
	public abstract T Spawn(Transform targetParent = null);
}
