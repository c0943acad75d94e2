using UnityEngine;

/// <summary>
/// Tween the object's local position.
/// </summary>

public class TweenLocalPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	Transform mTrans;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Vector3 position { get { return cachedTransform.localPosition; } set { cachedTransform.localPosition = value; } }

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished)
	{
		// Linear blend: factor 0.25 from (0,0,0) to (4,0,0) gives (1,0,0).
		cachedTransform.localPosition = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenLocalPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenLocalPosition comp = UITweener.Begin<TweenLocalPosition>(go, duration);
		// Starts from the object's current local position.
		comp.from = comp.position;
		comp.to = pos;

		// Zero or negative duration jumps straight to the target and disables the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
