/*
 * Static helpers for UI objects. They cover RectTransform lookup, a size box, and fading in or out
 * through a PanelFadeEffect added on demand. They also clear, search and clone children, and turn
 * colors into hex text.
 */
using UnityEngine;

public static class UTILES
{
	public static RectTransform GetRect(GameObject go)
	{
		return go.GetComponent<RectTransform>();
	}

	public static RectTransform GetRect(Transform trans)
	{
		return trans.GetComponent<RectTransform>();
	}

	/// <summary>
	/// The editor's mark-dirty; nothing to do at run time.
	/// </summary>
	public static void setDirty(Object obj)
	{
	}

	public static Bounds GetBounds(RectTransform rect)
	{
		// The box is centred at the origin and ignores position and pivot. sizeDelta equals the
		// drawn size only when the anchors coincide.
		return new Bounds(Vector3.zero, new Vector3(rect.sizeDelta.x, rect.sizeDelta.y, 0f));
	}

	/// <summary>
	/// Activates and fades in, or fades out and then deactivates.
	/// </summary>
	public static void SetFadeEnable(this GameObject go, bool enable)
	{
		// Fading out an object that is already inactive returns early, so no PanelFadeEffect is
		// added to it.
		if (go == null || (!enable && !go.activeSelf))
			return;
		PanelFadeEffect fade = go.GetComponent<PanelFadeEffect>();
		if (fade == null)
			fade = go.AddComponent<PanelFadeEffect>();
		if (enable)
			fade.FadeIn();
		else
			fade.FadeOut();
	}

	public static void ClearChildren(Transform trans)
	{
		// Children are walked backward and unparented before Destroy. This empties childCount at
		// once, although destruction itself waits for the frame's end.
		for (int i = trans.childCount - 1; i >= 0; i--)
		{
			Transform child = trans.GetChild(i);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}

	public static T Clone<T>(T original) where T : Object
	{
		return Object.Instantiate(original);
	}

	public static T findChildByName<T>(Component root, string name) where T : Component
	{
		// With includeInactive set to true, the search covers inactive objects and the root
		// itself. The first object of that name that carries a T is returned.
		foreach (Transform child in root.GetComponentsInChildren<Transform>(true))
		{
			if (child.name != name)
				continue;
			T comp = child.GetComponent<T>();
			if (comp != null)
				return comp;
		}
		return null;
	}

	public static bool IsNullOrEmpty(string str)
	{
		return string.IsNullOrEmpty(str);
	}

	public static string ToGUIHex(Color clr)
	{
		return ToHex(clr.r) + ToHex(clr.g) + ToHex(clr.b);
	}

	static string ToHex(float c)
	{
		// Each channel is clamped to 0..255 and written as two uppercase hex digits. For example,
		// r 1, g 0.5 and b 0 give FF8000.
		return Mathf.RoundToInt(Mathf.Clamp(c * 255f, 0f, 255f)).ToString("X2");
	}
}
