// Stand-in for the game engine (UnityEngine): plain code, renders nothing.
// Value types, math helpers and enums.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 one => new Vector2(1, 1);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static bool operator ==(Vector2 a, Vector2 b) { var d = a - b; return d.x * d.x + d.y * d.y < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public override bool Equals(object o) => o is Vector2 v && x == v.x && y == v.y;
		public override int GetHashCode() => (x, y).GetHashCode();
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	// Kept as Euler angles in degrees (0..360); enough for the tweens and the UI.
	public struct Quaternion
	{
		Vector3 e;
		public static Quaternion identity => default;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { e = new Vector3(N(x), N(y), N(z)) };
		internal static Quaternion Euler(Vector3 v) => Euler(v.x, v.y, v.z);
		public Vector3 eulerAngles { get => e; set => e = Euler(value).e; }
		static float N(float a) { a %= 360; return a < 0 ? a + 360 : a; }
		static float D(float a, float b) { var d = (b - a) % 360; return d > 180 ? d - 360 : d < -180 ? d + 360 : d; }

		/// <summary>
		/// Each Euler axis moves on its own by its shortest signed gap times t, so z from 350 to 10
		/// at t = 0.5 gives 0. Unity blends the whole rotation, which differs once several axes
		/// change.
		/// </summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			return Euler(a.e.x + D(a.e.x, b.e.x) * t, a.e.y + D(a.e.y, b.e.y) * t, a.e.z + D(a.e.z, b.e.z) * t);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Lerp(a, b, t);
		public static bool operator ==(Quaternion a, Quaternion b) => Math.Abs(D(a.e.x, b.e.x)) + Math.Abs(D(a.e.y, b.e.y)) + Math.Abs(D(a.e.z, b.e.z)) < 1e-3f;
		public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
		public override bool Equals(object o) => o is Quaternion q && q == this;
		public override int GetHashCode() => 0;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color red => new Color(1, 0, 0);
		public static Color black => new Color(0, 0, 0);
		public static Color white => new Color(1, 1, 1);

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin => x;
		public float yMin => y;
		public float xMax => x + width;
		public float yMax => y + height;
		public bool Contains(Vector2 point) => point.x >= xMin && point.x <= xMax && point.y >= yMin && point.y <= yMax;
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0f, 1f);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Round(float f) => (float)Math.Round(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int value) => Math.Abs(value);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	}

	public static class Random
	{
		static readonly System.Random r = new System.Random();
		public static int Range(int minInclusive, int maxExclusive) => minInclusive >= maxExclusive ? minInclusive : r.Next(minInclusive, maxExclusive);
		/// <summary>
		/// NextDouble stays below 1, so maxInclusive itself never comes back, though Unity's float
		/// Range can return it.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)r.NextDouble() * (maxInclusive - minInclusive);
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1920 by 1080; Unity reports the actual screen or window size.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
	}

	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { None = 0, Tab = 9, Return = 13, Escape = 27, UpArrow = 273, DownArrow = 274, RightShift = 303, LeftShift = 304 }
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FilterMode { Point, Bilinear, Trilinear }
}
