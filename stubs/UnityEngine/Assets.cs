// Stand-in for the game engine (UnityEngine): plain code, renders nothing.
// Materials, shaders, textures kept as plain pixel arrays, sprites, the video player.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		internal Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public void SetFloat(int nameID, float value) => floats[nameID] = value;
		public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var v) ? v : 0;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		public Shader(string name) { this.name = name; }
		public static Shader Find(string name) => live.OfType<Shader>().FirstOrDefault(s => s.name == name);

		public static int PropertyToID(string name)
		{
			lock (ids)
			{
				if (!ids.TryGetValue(name, out var i)) ids[name] = i = ids.Count + 1;
				return i;
			}
		}
	}

	public class Texture : Object
	{
		[SerializeField] Color[] px;
		protected Texture(int width, int height) { this.width = width; this.height = height; px = new Color[width * height]; }
		public int width { get; }
		public int height { get; }
		public FilterMode filterMode { get; set; }
		public Color GetPixel(int x, int y) => px[I(x, y)];
		public void SetPixel(int x, int y, Color color) => px[I(x, y)] = color;
		/// <summary>
		/// Out-of-range coordinates are always clamped to the edge here, while Unity clamps or
		/// repeats them according to the wrap mode.
		/// </summary>
		int I(int x, int y) => Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1);
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height) { }
		/// <summary>
		/// The format, mipmap and linear arguments are ignored here. Apply does nothing, while
		/// Unity uploads the pixels to the GPU.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : base(width, height) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) : base(width, height) { }
	}

	public static class Graphics
	{
		// Copies the source's pixels into dest, scaled to dest's size by nearest pixel.
		public static void Blit(Texture source, RenderTexture dest)
		{
			if (!source || !dest) return;
			for (int y = 0; y < dest.height; y++)
				for (int x = 0; x < dest.width; x++)
					dest.SetPixel(x, y, source.GetPixel(x * source.width / dest.width, y * source.height / dest.height));
		}
	}

	public sealed class Sprite : Object
	{
		internal Texture2D texture;
		internal Rect rect;
		internal Vector2 pivot;
		internal float pixelsPerUnit;
		Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
			new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
	}
}

namespace UnityEngine.Video
{
	public sealed class VideoPlayer : Behaviour
	{
		public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);
		public event FrameReadyEventHandler frameReady;
		long frame;
		public bool sendFrameReadyEvents { get; set; }
		[field: SerializeField] public RenderTexture targetTexture { get; set; }

		/// <summary>
		/// No video is decoded here. Each Update raises frameReady with a running counter when
		/// events are on.
		/// </summary>
		void Update()
		{
			if (sendFrameReadyEvents) frameReady?.Invoke(this, frame);
			frame++;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	internal static class SceneNamespace { }
}
