/*
 * Tweens a transform's local rotation from 'from' to 'to'. Begin starts from the current rotation,
 * and each update slerps by the eased factor.
 */
using UnityEngine;

/// <summary>
/// Tween the object's local rotation.
/// </summary>

public class TweenRotation : UITweener
{
	public Quaternion from;
	public Quaternion to;

	Transform mTrans;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	public Quaternion rotation { get { return cachedTransform.localRotation; } set { cachedTransform.localRotation = value; } }

	protected override void OnUpdate (float factor, bool isFinished)
	{
		cachedTransform.localRotation = Quaternion.Slerp(from, to, factor);
	}

	static public TweenRotation Begin (GameObject go, float duration, Quaternion localRotation)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = comp.rotation;
		comp.to = localRotation;

		// A zero or negative duration sets the target rotation now and disables the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
