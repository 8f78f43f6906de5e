using UnityEngine;

public delegate void ObserverColliderTouchEventHandler (ObserverTouch source);

/// <summary>
/// A button's collider: raises TouchDown when a touch begins on it and TouchUp when one ends on it.
/// A touch is on it when the ray from an enabled camera through the touch meets this collider
/// first; a disabled collider is never met.
/// </summary>
public class ObserverCollider : MonoBehaviour
{
	public event ObserverColliderTouchEventHandler TouchDown;
	public event ObserverColliderTouchEventHandler TouchUp;

	void Update ()
	{
		Collider own = GetComponent<Collider> ();
		foreach (Touch touch in Input.touches) {
			if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Ended) {
				continue;
			}
			if (!IsTouched (own, touch.position)) {
				continue;
			}
			ObserverColliderTouchEventHandler handler = touch.phase == TouchPhase.Began ? TouchDown : TouchUp;
			if (handler != null) {
				handler (new ObserverTouch (own));
			}
		}
	}

	static bool IsTouched (Collider own, Vector2 position)
	{
		foreach (Camera cam in Camera.allCameras) {
			RaycastHit hit;
			if (Physics.Raycast (cam.ScreenPointToRay (position), out hit) && hit.collider == own) {
				return true;
			}
		}
		return false;
	}
}
