/*
 * Extension helpers for Unity rects and integers: scaling and sizing rects, containment and
 * corner-based overlap tests, and rescaling or range-checking integers. The corner helpers treat
 * yMin as the top.
 */
using UnityEngine;

public static class MATHUTILES {
	/// <summary>
	/// Multiplies the position as well as the size, so the rect scales about the origin: (2,3,4,5)
	/// scaled by 2 becomes (4,6,8,10).
	/// </summary>
	public static Rect Scale(this Rect bounds, float sval)
	{
		Rect scaled = bounds;
		scaled.x *= sval;
		scaled.y *= sval;
		scaled.width *= sval;
		scaled.height *= sval;
		return scaled;
	}

	public static Rect bounds(this Texture tex)
	{
		return new Rect(0f, 0f, tex.width, tex.height);
	}

	/// <summary>
	/// True only when r2 lies wholly inside r1; shared edges still count as inside.
	/// </summary>
	public static bool Contains(this Rect r1, Rect r2)
	{
		if (r2.x < r1.x || r2.y < r1.y || r2.xMax > r1.xMax || r2.yMax > r1.yMax) {
			return false;
		}
		return true;
	}

	public static Vector2 TopLeft(this Rect rect)
	{
		return new Vector2(rect.xMin, rect.yMin);
	}

	public static Vector2 TopRight(this Rect rect)
	{
		return new Vector2(rect.xMax, rect.yMin);
	}

	public static Vector2 buttomRight(this Rect rect)
	{
		return new Vector2(rect.xMax, rect.yMax);
	}

	public static Vector2 buttomLeft(this Rect rect)
	{
		return new Vector2(rect.xMin, rect.yMax);
	}

	/// <summary>
	/// Overlap is found by testing each corner of either rect against the other, using Rect's own
	/// point test.
	/// </summary>
	public static bool Collide(this Rect r1, Rect r2)
	{
		return r1.Contains(TopLeft(r2)) || r1.Contains(buttomRight(r2)) || r1.Contains(TopRight(r2)) || r1.Contains(buttomLeft(r2))
			|| r2.Contains(TopLeft(r1)) || r2.Contains(buttomRight(r1)) || r2.Contains(TopRight(r1)) || r2.Contains(buttomLeft(r1));
	}

	public static int ScaleNumberTo(this int score, int oldMax, int newMax = 100)
	{
		// The float cast keeps the fraction, so 45 of 60 gives 0.75, which rounds to 75 on the
		// default scale of 100.
		float ratio = (float)score / oldMax;
		return Mathf.RoundToInt(ratio * newMax);
	}

	public static bool IsWithin(this int value, int minimum, int maximum)
	{
		return value >= minimum && value <= maximum;
	}
}
