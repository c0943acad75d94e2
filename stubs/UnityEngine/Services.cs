// Stand-in for the game engine (UnityEngine): plain code, renders nothing.
// Application, PlayerPrefs (a JSON file), Debug (the console), Resources, WWW (HttpClient).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		static string path;
		/// <summary>
		/// This is always true here; in Unity it is false while the editor is not in play mode.
		/// </summary>
		public static bool isPlaying => true;

		public static string persistentDataPath
		{
			get { var p = path ?? Path.Combine(Path.GetTempPath(), "UnityEngineStandIn"); Directory.CreateDirectory(p); return p; }
			set { Directory.CreateDirectory(value); path = value; PlayerPrefs.d = null; }
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> d;
		static string F => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Dictionary<string, object> D
		{
			get
			{
				if (d != null) return d;
				d = new Dictionary<string, object>();
				try
				{
					if (File.Exists(F))
						foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(F)))
							d[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
				}
				catch (Exception e) { Debug.LogException(e); }
				return d;
			}
		}

		public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		/// <summary>
		/// Each set rewrites the whole file at once, while Unity keeps changes in memory until Save
		/// is called or the application quits.
		/// </summary>
		public static void SetString(string key, string value) { D[key] = value; Save(); }
		public static void SetInt(string key, int value) { D[key] = value; Save(); }
		public static void Save() => File.WriteAllText(F, JsonSerializer.Serialize(D));
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
	}

	public static class Resources
	{
		static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();

		public static void Add(string path, Object asset)
		{
			if (!assets.TryGetValue(path, out var l)) assets[path] = l = new List<Object>();
			l.Add(asset);
			if (asset is GameObject g) g.asset = true;
		}

		static IEnumerable<Object> At(string path) => assets.TryGetValue(path, out var l) ? l.Where(o => o) : Enumerable.Empty<Object>();
		public static Object Load(string path) => At(path).FirstOrDefault();
		public static T Load<T>(string path) where T : Object => At(path).OfType<T>().FirstOrDefault();
		public static T[] LoadAll<T>(string path) where T : Object => At(path).OfType<T>().ToArray();
		public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.live.OfType<T>().ToArray();
		internal static void Clear() => assets.Clear();
	}

	public class WWW
	{
		volatile bool done;
		string body, err;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			var http = new HttpClient(new HttpClientHandler { Proxy = HttpClient.DefaultProxy });
			Task.Run(async () =>
			{
				try
				{
					using (http)
					{
						var r = form == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(form.fields));
						body = await r.Content.ReadAsStringAsync();
						err = r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e) { err = e.Message; }
				done = true;
			});
		}

		public bool isDone => done;
		public string text => body ?? "";
		public string error => err;
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
	}
}
