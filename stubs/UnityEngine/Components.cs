// Stand-in for the game engine (UnityEngine): plain code, renders nothing.
// GameObject, the component classes and the transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, asset;

		public GameObject(string name = "New Game Object", params Type[] components)
		{
			this.name = name;
			var t = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			t.go = this;
			comps.Add(t);
			foreach (var c in components) AddComponent(c);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)comps[0];
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.p is null || transform.p.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (self == value || dead) return;
			self = value;
			Engine.SyncTree(this);
		}

		internal bool InAsset()
		{
			for (var t = transform; t is object; t = t.p) if (t.go.asset) return true;
			return false;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var q in new[] { r.m_Type0, r.m_Type1 })
					if (q != null && GetComponent(q) is null) AddComponent(q);
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				var old = transform;
				if (componentType == typeof(RectTransform) && !(old is RectTransform))
				{
					var n = new RectTransform { go = this, p = old.p, kids = old.kids, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
					foreach (var k in n.kids) k.p = n;
					if (n.p is object) n.p.kids[n.p.kids.IndexOf(old)] = n;
					comps[0] = n;
					old.dead = true;
					live.Remove(old);
				}
				return transform;
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			comps.Add(c);
			if (c is Behaviour b) Engine.Sync(b);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in comps) if (c is T t) return t;
			return default;
		}

		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			Walk(this, l, includeInactive);
			return l.ToArray();
		}

		static void Walk<T>(GameObject g, List<T> l, bool all)
		{
			if (!all && !g.activeInHierarchy) return;
			l.AddRange(g.comps.OfType<T>());
			foreach (var k in g.transform.kids) Walk(k.go, l, all);
		}

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			foreach (var c in comps.ToArray()) if (!c.dead && Engine.Call(c, methodName)) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal void Kill()
		{
			if (dead) return;
			foreach (var c in comps.ToArray()) c.Kill(false);
			foreach (var k in transform.kids.ToArray()) k.go.Kill();
			dead = true;
			live.Remove(this);
			transform.Attach(null);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go?.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, options);

		internal void Kill(bool detach)
		{
			if (dead) return;
			if (this is Behaviour b && b.on) { b.on = false; Engine.Call(b, "OnDisable"); }
			dead = true;
			live.Remove(this);
			if (this is MonoBehaviour m) { m.StopAllCoroutines(); Engine.invokes.RemoveAll(i => ReferenceEquals(i.m, m)); }
			if (this is Selectable s) Selectable.all.Remove(s);
			if (detach) go.comps.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool awoken, on, started;
		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled == value) return; m_Enabled = value; Engine.Sync(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { foreach (var c in Engine.cos) if (ReferenceEquals(c.owner, this)) c.done = true; }
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
	}

	public class Transform : Component
	{
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();
		internal Transform() { }

		[field: SerializeField] public Vector3 localPosition { get; set; }
		[field: SerializeField] public Quaternion localRotation { get; set; }
		[field: SerializeField] public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// World position here is the parent's position plus the local one, ignoring the parent's
		/// rotation and scale, unlike Unity's full transform.
		/// </summary>
		public Vector3 position
		{
			get => p is null ? localPosition : p.position + localPosition;
			set => localPosition = p is null ? value : value - p.position;
		}

		/// <summary>
		/// Rotations combine here by adding Euler angles rather than multiplying quaternions as
		/// Unity does, so results differ for turns about several axes.
		/// </summary>
		public Quaternion rotation
		{
			get => p is null ? localRotation : Quaternion.Euler(p.rotation.eulerAngles + localRotation.eulerAngles);
			set => localRotation = p is null ? value : Quaternion.Euler(value.eulerAngles - p.rotation.eulerAngles);
		}

		public Transform parent { get => p; set => SetParent(value); }

		/// <summary>
		/// Reparenting here leaves localPosition and localRotation unchanged, while Unity's
		/// SetParent and parent setter keep the world position by default.
		/// </summary>
		public void SetParent(Transform parent)
		{
			if (ReferenceEquals(parent, p)) return;
			for (var x = parent; x is object; x = x.p) if (ReferenceEquals(x, this)) return;
			Attach(parent);
			Engine.SyncTree(go);
		}

		internal void Attach(Transform parent)
		{
			p?.kids.Remove(this);
			p = parent;
			parent?.kids.Add(this);
		}

		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public int GetSiblingIndex() => p is null ? 0 : p.kids.IndexOf(this);

		public void SetSiblingIndex(int index)
		{
			if (p is null) return;
			p.kids.Remove(this);
			p.kids.Insert(Math.Clamp(index, 0, p.kids.Count), this);
		}

		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
	}

	public sealed class RectTransform : Transform
	{
		[SerializeField] Vector2 m_Size;
		internal RectTransform() { }
		[field: SerializeField] public Vector2 anchoredPosition { get; set; }

		public Vector2 sizeDelta
		{
			get => m_Size;
			set
			{
				if (m_Size.x == value.x && m_Size.y == value.y) return;
				m_Size = value;
				if (go.activeInHierarchy)
					foreach (var b in go.GetComponents<Behaviour>()) if (!b.dead) Engine.Call(b, "OnRectTransformDimensionsChange");
			}
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public sealed class Animation : Behaviour
	{
		[SerializeField] List<AnimationState> states = new List<AnimationState>();
		public void AddClip(string name, float length) => states.Add(new AnimationState { name = name, length = length });
		public AnimationState this[string name] => states.Find(s => s.name == name);
		public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0; } }
		/// <summary>
		/// Sample does nothing here, while Unity applies the current animation states to the
		/// object.
		/// </summary>
		public void Sample() { }
	}

	[Serializable]
	public sealed class AnimationState
	{
		public string name;
		public float time, length, weight, speed = 1;
		public bool enabled;
		public static implicit operator bool(AnimationState s) => s != null;
	}

	public sealed class Rigidbody : Component
	{
		public float maxAngularVelocity = 7;
		public Vector3 angularVelocity;

		/// <summary>
		/// Torque here goes straight into angularVelocity, ignoring the body's inertia and local
		/// axes, and nothing turns that velocity into rotation.
		/// </summary>
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			var v = angularVelocity + (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? torque : torque * Time.deltaTime);
			float m = (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
			angularVelocity = m > maxAngularVelocity ? v * (maxAngularVelocity / m) : v;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}
}
