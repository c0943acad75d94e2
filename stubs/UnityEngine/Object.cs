// Stand-in for the game engine (UnityEngine): plain code, renders nothing.
// The base Object, its deep copy (Instantiate), Destroy, and the attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal static readonly List<Object> live = new List<Object>();
		internal bool dead;
		string m_Name = "";

		public Object() { live.Add(this); }

		public virtual string name { get => m_Name; set => m_Name = value; }
		public HideFlags hideFlags { get; set; }

		public static implicit operator bool(Object o) => !(o is null) && !o.dead;
		public static bool operator ==(Object a, Object b) { bool x = !a, y = !b; return x || y ? x && y : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && dead);
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

		/// <summary>
		/// Objects that are neither GameObjects nor components are marked dead and leave the live
		/// list at once, so they read as null on the very next line. Unity waits until the end of
		/// the current frame before destroying.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject g) g.Kill();
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c) c.Kill(true);
			else { obj.dead = true; live.Remove(obj); }
		}

		public static void DestroyImmediate(Object obj) => Destroy(obj);

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		public static Object Instantiate(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var g0 = original as GameObject ?? (original as Component)?.gameObject;
			if (g0 is null)
			{
				Object o;
				if (original is ScriptableObject) o = (Object)Activator.CreateInstance(original.GetType(), true);
				else { o = (Object)original.MemberwiseClone(); live.Add(o); }
				map[original] = o;
				CopyFields(original, o, map);
				o.name = original.name + "(Clone)";
				return o;
			}
			var g1 = Shell(g0, null, map);
			foreach (var p in map.ToArray())
				if (p.Key is Component) CopyFields(p.Key, p.Value, map);
			g1.name = g0.name + "(Clone)";
			g1.self = g0.self;
			Engine.SyncTree(g1);
			return (Object)map[original];
		}

		// Builds the copied hierarchy, inactive, with fresh components of the same types.
		static GameObject Shell(GameObject g0, Transform parent, Dictionary<object, object> map)
		{
			var g1 = new GameObject(g0.name, g0.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			g1.self = false;
			g1.transform.Attach(parent);
			map[g0] = g1;
			map[g0.transform] = g1.transform;
			foreach (var c in g0.comps.Skip(1))
			{
				var c1 = (Component)Activator.CreateInstance(c.GetType(), true);
				c1.go = g1;
				g1.comps.Add(c1);
				map[c] = c1;
			}
			foreach (var k in g0.transform.kids) Shell(k.gameObject, g1.transform, map).self = k.gameObject.self;
			return g1;
		}

		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] Fields(Type t)
		{
			if (fields.TryGetValue(t, out var r)) return r;
			var l = new List<FieldInfo>();
			for (var x = t; x != null; x = x.BaseType)
				foreach (var f in x.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Ser(f.FieldType))
						l.Add(f);
			return fields[t] = l.ToArray();
		}

		static bool Ser(Type t) => t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t)
			|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || Plain(t);

		static bool Plain(Type t) => t.IsClass && !t.IsArray && (t.IsDefined(typeof(SerializableAttribute), false) || typeof(Events.UnityEvent).IsAssignableFrom(t))
			&& !(t.Namespace ?? "").StartsWith("System");

		static void CopyFields(object a, object b, Dictionary<object, object> map)
		{
			foreach (var f in Fields(a.GetType())) f.SetValue(b, Copy(f.GetValue(a), map));
		}

		// Objects inside the copied hierarchy map to their copies, other engine objects are shared,
		// lists, arrays and serializable classes are copied, delegates are re-bound to copies.
		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out var m)) return m;
			var t = v.GetType();
			if (v is Object) return v;
			if (v is Delegate d)
			{
				Delegate r = null;
				foreach (var x in d.GetInvocationList())
					r = Delegate.Combine(r, x.Target != null && map.TryGetValue(x.Target, out var o) ? Delegate.CreateDelegate(t, o, x.Method) : x);
				return r;
			}
			if (v is Array a)
			{
				// An array of rank two or more is handed back as is, so original and clone share
				// it. Unity does not serialize such arrays, so its clone never receives the
				// original's instance.
				if (a.Rank > 1) return v;
				var n = (Array)a.Clone();
				map[v] = n;
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (var x in l) n.Add(Copy(x, map));
				return n;
			}
			if (!Plain(t)) return v;
			var c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			map[v] = c;
			CopyFields(v, c, map);
			return c;
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Only the constructor runs here; Unity's CreateInstance also calls Awake and OnEnable on
		/// the new object.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
	}

	public class TextAsset : Object
	{
		public TextAsset(string text = "") { this.text = text; }
		public string text { get; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}
