/*
 * Fades a CanvasGroup: every Update moves alpha toward 1 while Visible and toward 0 otherwise, by
 * unscaled delta time times fadeSpeed, clamped to [0,1], so at fadeSpeed 4 a full fade takes 0.25
 * s. Setting Visible to its current value does nothing, and an actual change calls
 * VisibilityChanged for subclasses.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class HUDAnimController : MonoBehaviour
{
	public float fadeSpeed = 4f;
	protected bool visible;

	public bool Visible
	{
		get { return visible; }
		set
		{
			if (visible == value)
				return;
			visible = value;
			VisibilityChanged();
		}
	}

	/// <summary>
	/// The alpha of the CanvasGroup that RequireComponent adds.
	/// </summary>
	public float Alpha
	{
		get { return canvas.alpha; }
		set { canvas.alpha = value; }
	}

	protected float DeltaTime { get; private set; }

	private CanvasGroup canvas
	{
		get { return GetComponent<CanvasGroup>(); }
	}

	protected virtual void VisibilityChanged()
	{
	}

	protected void UpdateDeltaTime()
	{
		DeltaTime = Time.unscaledDeltaTime;
	}

	public void Update()
	{
		UpdateDeltaTime();
		float step = DeltaTime * fadeSpeed;
		Alpha = Mathf.Clamp(Alpha + (visible ? step : -step), 0f, 1f);
	}
}
