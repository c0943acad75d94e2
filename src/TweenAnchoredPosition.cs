/*
 * Moves a RectTransform's anchoredPosition in a straight line. Begin finds or adds this tween,
 * starts it from the current position and restarts the factor. UITweener's Update then drives
 * OnUpdate with the eased factor.
 */
using UnityEngine;

/// <summary>
/// Tween the RectTransform's anchored position.
/// </summary>

public class TweenAnchoredPosition : UITweener
{
	public Vector2 from;
	public Vector2 to;

	RectTransform mRect;

	public RectTransform cachedRectTransform { get { if (mRect == null) mRect = GetComponent<RectTransform>(); return mRect; } }

	public Vector2 anchoredPosition { get { return cachedRectTransform.anchoredPosition; } set { cachedRectTransform.anchoredPosition = value; } }

	protected override void OnUpdate (float factor, bool isFinished)
	{
		// With from (0,0), to (100,0) and factor 0.25, the result is (25,0).
		cachedRectTransform.anchoredPosition = from * (1f - factor) + to * factor;
	}

	static public TweenAnchoredPosition Begin (GameObject go, float duration, Vector2 anchoredPosition)
	{
		TweenAnchoredPosition comp = UITweener.Begin<TweenAnchoredPosition>(go, duration);
		comp.from = comp.anchoredPosition;
		comp.to = anchoredPosition;

		// A zero or negative duration snaps to the target at once and disables the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
