// Stand-in for the third-party touch library: a touch reaches an ObserverCollider on an active object
// (whose Collider, if it has one, is enabled) and raises TouchDown, then TouchUp.
using UnityEngine;

public delegate void ObserverColliderTouchEventHandler(ObserverTouch source);

public class ObserverTouch {
	public ObserverCollider TouchCollider;
}

public class ObserverCollider : Component {
	public event ObserverColliderTouchEventHandler TouchDown;
	public event ObserverColliderTouchEventHandler TouchUp;

	internal bool Touch() {
		Collider collider = GetComponent<Collider>();
		if (!alive || !gameObject.activeInHierarchy || (collider != null && !collider.enabled)) {
			return false;
		}
		ObserverTouch touch = new ObserverTouch { TouchCollider = this };
		TouchDown?.Invoke(touch);
		TouchUp?.Invoke(touch);
		return true;
	}
}
