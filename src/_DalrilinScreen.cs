/*
 * Maps the nine positions of a 3×3 grid over the screen to 2D world points through the main
 * camera's viewport. ScreenSideToWorldPoint returns points on the screen's edges, corners and
 * centre. ScreenSideToOffscreenWorldPoint pushes each outer point half a screen further out. Both
 * need a camera tagged MainCamera, or Camera.main is null.
 */
using UnityEngine;

/// <summary>
/// Nine grid positions listed row by row, top to bottom and left to right.
/// </summary>
public enum ScreenCorner
{
	TopLeft, TopCenter, TopRight,
	MiddleLeft, MiddleCenter, MiddleRight,
	BottomLeft, BottomCenter, BottomRight
}

public static class DalrilinScreen
{
	public static Vector2 ScreenSideToOffscreenWorldPoint (ScreenCorner side)
	{
		switch (side)
		{
			case ScreenCorner.TopLeft:
				// Viewport x and y run from 0 to 1, so -0.5 and 1.5 lie half a screen beyond each
				// edge. With an orthographic camera of size 5 at the origin and a 16:9 aspect,
				// TopLeft gives about (-17.78, 10) here against (-8.89, 5) on screen.
				return Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, 1.5f));

			case ScreenCorner.TopCenter:
				return Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1.5f));

			case ScreenCorner.TopRight:
				return Camera.main.ViewportToWorldPoint(new Vector3(1.5f, 1.5f));

			case ScreenCorner.MiddleLeft:
				return Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, 0.5f));

			case ScreenCorner.MiddleCenter:
				// The centre stays on screen and matches ScreenSideToWorldPoint's MiddleCenter.
				return Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f));

			case ScreenCorner.MiddleRight:
				return Camera.main.ViewportToWorldPoint(new Vector3(1.5f, 0.5f));

			case ScreenCorner.BottomLeft:
				return Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, -0.5f));

			case ScreenCorner.BottomCenter:
				return Camera.main.ViewportToWorldPoint(new Vector3(0.5f, -0.5f));

			case ScreenCorner.BottomRight:
				return Camera.main.ViewportToWorldPoint(new Vector3(1.5f, -0.5f));

			default:
				// Reached only by values outside the enum's nine members.
				return Vector2.zero;
		}
	}

	public static Vector2 ScreenSideToWorldPoint (ScreenCorner side)
	{
		switch (side)
		{
			case ScreenCorner.TopLeft:
				return Camera.main.ViewportToWorldPoint(new Vector3(0, 1));

			case ScreenCorner.TopCenter:
				return Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1));

			case ScreenCorner.TopRight:
				return Camera.main.ViewportToWorldPoint(new Vector3(1, 1));

			case ScreenCorner.MiddleLeft:
				return Camera.main.ViewportToWorldPoint(new Vector3(0, 0.5f));

			case ScreenCorner.MiddleCenter:
				return Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f));

			case ScreenCorner.MiddleRight:
				return Camera.main.ViewportToWorldPoint(new Vector3(1, 0.5f));

			case ScreenCorner.BottomLeft:
				return Camera.main.ViewportToWorldPoint(new Vector3(0, 0));

			case ScreenCorner.BottomCenter:
				return Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0));

			case ScreenCorner.BottomRight:
				return Camera.main.ViewportToWorldPoint(new Vector3(1, 0));

			default:
				return Vector2.zero;
		}
	}
}
