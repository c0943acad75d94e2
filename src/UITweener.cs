using UnityEngine;

/// <summary>
/// Base of the tweens: advances a factor from 0 to 1 over duration, then disables itself.
/// </summary>

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut
	}

	public Method method = Method.Linear;
	public float duration = 1f;

	float mFactor = 0f;

	protected void Update ()
	{
		mFactor = duration > 0f ? Mathf.Clamp(mFactor + Time.deltaTime / duration, 0f, 1f) : 1f;
		bool isFinished = mFactor >= 1f;
		Sample(mFactor, isFinished);
		if (isFinished) enabled = false;
	}

	/// <summary>
	/// Apply the method to the factor and update the tweened value.
	/// </summary>

	public void Sample (float factor, bool isFinished)
	{
		float val = Mathf.Clamp(factor, 0f, 1f);

		if (method == Method.EaseIn) val = val * val;
		else if (method == Method.EaseOut) val = val * (2f - val);
		else if (method == Method.EaseInOut) val = val * val * (3f - 2f * val);

		OnUpdate(val, isFinished);
	}

	protected abstract void OnUpdate (float factor, bool isFinished);

	/// <summary>
	/// Find or add the tween on the object and restart it.
	/// </summary>

	static public T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}
}
