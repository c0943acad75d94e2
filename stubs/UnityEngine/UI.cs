// Stand-in for the game engine (UnityEngine): plain code, renders nothing.
// The UI components, UnityEvent and the event system.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		/// <summary>
		/// Listeners added with AddListener sit in this serialized list, so Instantiate copies
		/// them, rebinding those aimed inside the copied hierarchy. Unity does not serialize
		/// runtime listeners, so its clones start without them.
		/// </summary>
		[SerializeField] List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void RemoveAllListeners() => calls.Clear();
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }
	public class PointerEventData : BaseEventData { public PointerEventData(EventSystem eventSystem) : base(eventSystem) { } }

	public class EventSystem : Behaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
		void OnEnable() => current = this;
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		[field: SerializeField] public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		[SerializeField] string m_Text = "";
		public string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class Image : Graphic
	{
		[SerializeField] float m_Fill = 1;
		Sprite m_Override;
		[field: SerializeField] public Sprite sprite { get; set; }
		public Sprite overrideSprite { get => m_Override ? m_Override : sprite; set => m_Override = value; }
		public float fillAmount { get => m_Fill; set => m_Fill = Mathf.Clamp01(value); }
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite, pressedSprite, disabledSprite;
	}

	// Selectables are ordered as they were made; up and down step through that order.
	public class Selectable : Behaviour
	{
		internal static readonly List<Selectable> all = new List<Selectable>();
		public static List<Selectable> allSelectables => all;
		/// <summary>
		/// A Selectable joins this list when constructed and is never removed; Unity's list holds
		/// only enabled ones.
		/// </summary>
		protected Selectable() { all.Add(this); }
		[field: SerializeField] public SpriteState spriteState { get; set; }
		public Selectable FindSelectableOnUp() { int i = all.IndexOf(this); return i > 0 ? all[i - 1] : null; }
		public Selectable FindSelectableOnDown() { int i = all.IndexOf(this); return i >= 0 && i + 1 < all.Count ? all[i + 1] : null; }
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[field: SerializeField] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class InputField : Selectable, IPointerClickHandler
	{
		[SerializeField] string m_Text = "";
		[NonSerialized] public bool isFocused;
		public string text { get => m_Text; set => m_Text = value ?? ""; }
		public void OnPointerClick(PointerEventData eventData) => isFocused = true;
	}

	public class Slider : Selectable
	{
		[SerializeField] float m_Min, m_Max = 1, m_Value;
		public float minValue { get => m_Min; set { m_Min = value; this.value = m_Value; } }
		public float maxValue { get => m_Max; set { m_Max = value; this.value = m_Value; } }
		public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, m_Min, m_Max); }
	}

	public class VerticalLayoutGroup : Behaviour { }
}
