// Stand-in for the game engine (UnityEngine): plain code, renders nothing.
// The frame loop the host drives (Engine), lifecycle calls, coroutines, Invoke, Time, Input, GUILayout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<Coroutine> cos = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour m, string n, double t)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static double now;
		internal static int frame;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// A frame here runs Start, Update, coroutines, Invoke and OnGUI, but never FixedUpdate or
		/// LateUpdate, which Unity also calls.
		/// </summary>
		public static void Tick(float seconds)
		{
			frame++;
			now += seconds;
			Time.deltaTime = Time.unscaledDeltaTime = seconds;
			cos.RemoveAll(c => c.done);
			var bs = Object.live.OfType<Behaviour>().ToArray();
			foreach (var b in bs) Begun(b);
			foreach (var b in bs) if (Begun(b)) Call(b, "Update");
			foreach (var c in cos.ToArray()) if (!c.done && Due(c)) Step(c);
			Func<(MonoBehaviour m, string n, double t), bool> due = i => i.t <= now + 1e-6;
			var calls = invokes.Where(due).OrderBy(i => i.t).ToArray();
			invokes.RemoveAll(i => due(i));
			foreach (var i in calls)
				if (i.m && !Call(i.m, i.n)) Debug.LogError("Trying to Invoke method: " + i.m.GetType().Name + "." + i.n + " couldn't be called.");
			GUILayout.Begin();
			// OnGUI runs once per frame here, while Unity calls it for several events each frame,
			// such as layout and repaint.
			foreach (var b in bs) if (Usable(b) && b.started) Call(b, "OnGUI");
			GUILayout.End();
			foreach (var c in cos.ToArray()) if (!c.done && c.wait is WaitForEndOfFrame) Step(c);
			Input.EndFrame();
		}

		public static void Reset()
		{
			foreach (var o in Object.live.ToArray()) Object.DestroyImmediate(o is Component c ? c.gameObject : o);
			Object.live.Clear();
			Resources.Clear();
			invokes.Clear();
			cos.Clear();
			Input.Clear();
			GUILayout.Begin();
			GUILayout.End();
			EventSystem.current = null;
			Selectable.all.Clear();
			now = 0;
			frame = 0;
			Time.deltaTime = Time.unscaledDeltaTime = 0;
			PlayerPrefs.d = null;
		}

		static bool Usable(Behaviour b) => b && b.enabled && b.go.activeInHierarchy && !b.go.InAsset();

		static bool Begun(Behaviour b)
		{
			if (!Usable(b)) return false;
			if (!b.started) { b.started = true; Call(b, "Start"); }
			return Usable(b);
		}

		// Awake, OnEnable and OnDisable as the behaviour's object and the behaviour turn on and off.
		internal static void Sync(Behaviour b)
		{
			if (b.go is null) return;
			bool act = !b.dead && b.go.activeInHierarchy;
			if (act && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (!act && b is MonoBehaviour m) m.StopAllCoroutines();
			bool on = !b.dead && b.enabled && b.go.activeInHierarchy;
			if (on != b.on) { b.on = on; Call(b, on ? "OnEnable" : "OnDisable"); }
		}

		internal static void SyncTree(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) if (c is Behaviour b) Sync(b);
			foreach (var k in g.transform.kids.ToArray()) SyncTree(k.gameObject);
		}

		// Calls the parameterless method of that name declared nearest to the concrete type.
		internal static bool Call(object o, string name)
		{
			var t = o.GetType();
			if (!methods.TryGetValue((t, name), out var m))
			{
				for (var x = t; x != null && m == null; x = x.BaseType)
					m = x.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[(t, name)] = m;
			}
			if (m == null) return false;
			try
			{
				// Any called method that returns an IEnumerator starts as a coroutine here, Awake
				// and Update included. Unity runs Start this way, but not Awake or Update.
				if (m.Invoke(o, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator e && o is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		internal static Coroutine Start(MonoBehaviour m, IEnumerator it)
		{
			if (!m || !m.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + m?.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = m, it = it };
			cos.Add(c);
			Step(c);
			return c;
		}

		static bool Due(Coroutine c)
		{
			if (!c.owner || !c.owner.go.activeInHierarchy) { c.done = true; return false; }
			if (c.frame >= frame) return false;
			switch (c.wait)
			{
				case WaitForEndOfFrame _: return false;
				case WWW w: return w.isDone;
				case Coroutine o: return o.done;
				case WaitForSeconds _:
				case WaitForSecondsRealtime _: return now >= c.due - 1e-6;
				default: return true;
			}
		}

		static void Step(Coroutine c)
		{
			c.frame = frame;
			object y;
			try
			{
				if (!c.it.MoveNext()) { c.done = true; return; }
				y = c.it.Current;
			}
			catch (Exception e) { Debug.LogException(e); c.done = true; return; }
			if (y is IEnumerator n) y = Start(c.owner, n);
			c.wait = y;
			if (y is WaitForSeconds w) c.due = now + w.s;
			else if (y is WaitForSecondsRealtime r) c.due = now + r.s;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator it;
		internal object wait;
		internal double due;
		internal int frame;
		internal bool done;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds { internal readonly float s; public WaitForSeconds(float seconds) { s = seconds; } }
	public sealed class WaitForSecondsRealtime { internal readonly float s; public WaitForSecondsRealtime(float time) { s = time; } }
	public sealed class WaitForEndOfFrame { }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), downs = new HashSet<KeyCode>();
		public static void Hold(KeyCode key, bool held) { if (!held) keys.Remove(key); else if (keys.Add(key)) downs.Add(key); }
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => downs.Contains(key);
		internal static void EndFrame() => downs.Clear();
		internal static void Clear() { keys.Clear(); downs.Clear(); }
	}

	public static class GUILayout
	{
		static List<string> next = new List<string>(), pressed = new List<string>();
		public static void Press(string caption) => next.Add(caption);
		/// <summary>
		/// Button draws nothing here. It returns true once for each Press of that caption made
		/// before the frame's Tick.
		/// </summary>
		public static bool Button(string text) => pressed.Remove(text);
		public static void BeginVertical() { }
		public static void EndVertical() { }
		internal static void Begin() { pressed = next; next = new List<string>(); }
		internal static void End() => pressed.Clear();
	}
}
