using UnityEngine;

/// <summary>
/// Fades the object's CanvasGroup in or out; a fade-out ends by deactivating the object.
/// Driven from Update, so a fade may be asked for while the object is inactive.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class PanelFadeEffect : MonoBehaviour
{
	public static float Duration = 0.25f;

	private bool fading;
	private float target = 1f;

	private CanvasGroup canvas
	{
		get { return GetComponent<CanvasGroup>(); }
	}

	public void FadeIn()
	{
		if (!gameObject.activeSelf)
			canvas.alpha = 0f;
		target = 1f;
		fading = true;
		gameObject.SetActive(true);
	}

	public void FadeOut()
	{
		target = 0f;
		fading = true;
		if (!gameObject.activeInHierarchy)
			Finish();
	}

	void OnEnable()
	{
		// Turned on by someone else than FadeIn: show it fully.
		if (!fading)
			canvas.alpha = 1f;
	}

	void OnDisable()
	{
		if (!gameObject.activeSelf)
			fading = false;
	}

	void Update()
	{
		if (!fading)
			return;
		float step = Duration > 0f ? Time.unscaledDeltaTime / Duration : 1f;
		float alpha = canvas.alpha;
		alpha = target > alpha ? Mathf.Min(alpha + step, target) : Mathf.Max(alpha - step, target);
		canvas.alpha = alpha;
		if (alpha == target)
			Finish();
	}

	void Finish()
	{
		fading = false;
		canvas.alpha = target;
		if (target <= 0f)
			gameObject.SetActive(false);
	}
}
