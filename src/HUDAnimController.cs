using UnityEngine;

public class HUDAnimController : MonoBehaviour
{
	public float fadeSpeed = 4f;
	protected bool visible;
	private CanvasGroup m_canvas;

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
	/// The CanvasGroup's alpha (the group is added when missing).
	/// </summary>
	public float Alpha
	{
		get { return canvas.alpha; }
		set { canvas.alpha = value; }
	}

	protected float DeltaTime { get; private set; }

	private CanvasGroup canvas
	{
		get
		{
			if (m_canvas == null)
				m_canvas = GetComponent<CanvasGroup>();
			if (m_canvas == null)
				m_canvas = gameObject.AddComponent<CanvasGroup>();
			return m_canvas;
		}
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
