using UnityEngine;

/// <summary>
/// Pointer calls, through the engine's Input and the main camera.
/// </summary>
public class Utility
{
	// true on the frame the pointer goes down over the collider
	public static bool isClicked_2D(Collider2D col)
	{
		return Input.GetMouseButtonDown(0) && col != null && col.OverlapPoint(getPositionVector2());
	}

	// the pointer's world position
	public static Vector2 getPositionVector2()
	{
		return Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	// Began, Moved and Ended while the pointer goes down, stays down and comes up; Canceled while it is up
	public static TouchPhase getTouched_Phase2D(int button)
	{
		if (Input.GetMouseButtonDown(button))
			return TouchPhase.Began;
		if (Input.GetMouseButtonUp(button))
			return TouchPhase.Ended;
		if (Input.GetMouseButton(button))
			return TouchPhase.Moved;
		return TouchPhase.Canceled;
	}
}
