using UnityEngine;

/// <summary>
/// What an ObserverCollider hands its listeners: the collider that was touched.
/// </summary>
public class ObserverTouch
{
	public Collider TouchCollider;

	public ObserverTouch (Collider touchCollider)
	{
		TouchCollider = touchCollider;
	}
}
