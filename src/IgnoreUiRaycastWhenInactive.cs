using UnityEngine;

/// <summary>
/// Stops raycasts from hitting an inactive component. Useful for ignoring a component which is disabled but not hidden.
/// </summary>
public class IgnoreUiRaycastWhenInactive : MonoBehaviour, ICanvasRaycastFilter
{

	/// <summary>
	/// Given a point and a camera is the raycast valid.
	/// </summary>
	/// <returns><c>true</c>, if raycast location valid was ised, <c>false</c> otherwise.</returns>
	/// <param name="screenPoint">Screen point.</param>
	/// <param name="eventCamera">Event camera.</param>
	public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
	{
		// True if the GameObject is active, false if not
		return gameObject.activeInHierarchy;
	}
}
