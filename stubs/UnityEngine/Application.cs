// Stand-in for the engine's application services: scenes, screen, time, log, preferences kept in a
// plain text file, resources shipped with the game or registered by the host, and web requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EngineStandIn;

namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11 }
	public enum SystemLanguage { English = 10, French = 14 }

	public class Application
	{
		public static bool isLoadingLevel { get { return Engine.pendingLevel >= 0; } }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.LoadedSceneName; } }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		/// <summary>
		/// An unknown name gives index -1, which leaves pendingLevel at -1, so nothing loads and
		/// nothing is logged; Unity logs an error that the level cannot be loaded.
		/// </summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(Engine.SceneIndex(name)); }
		/// <summary>
		/// Always Android in this stub, whatever machine runs it, unlike Unity, which reports the
		/// platform the player is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return Engine.SystemLanguage; } }
		/// <summary>
		/// The value is dropped; Unity uses it as the target frame rate, while here frames advance
		/// only when the host calls Engine.Frame.
		/// </summary>
		public static int targetFrameRate { set { } }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public class Screen
	{
		/// <summary>
		/// A fixed 1024 by 768 screen, unlike Unity, which reports the real window size;
		/// Camera.ScreenToWorldPoint here rests on these numbers.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public class Time
	{
		internal static float now, delta, scale = 1;
		public static float time { get { return now; } }
		public static float deltaTime { get { return delta; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
	}

	public class Debug
	{
		public static void Log(object message) { Engine.Write(LogKind.Log, message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Write(LogKind.Warning, message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Write(LogKind.Error, message == null ? "Null" : message.ToString()); }
	}

	// One key a line: "<int|float|string> <key>=<value>".
	public class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(Engine.PlayerPrefsPath))
					foreach (string line in File.ReadAllLines(Engine.PlayerPrefsPath))
					{
						int space = line.IndexOf(' '), eq = line.IndexOf('=');
						if (space < 0 || eq < space) continue;
						string type = line.Substring(0, space), key = line.Substring(space + 1, eq - space - 1), text = line.Substring(eq + 1);
						if (type == "int") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
						else if (type == "float") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
						else values[key] = text;
					}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		static T Get<T>(string key, T fallback)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : fallback;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static void Save()
		{
			File.WriteAllLines(Engine.PlayerPrefsPath, Values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p =>
				(p.Value is int ? "int " : p.Value is float ? "float " : "string ") + p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	// Resources come from the host's registrations (prefabs), from Resources/Placeholders.manifest
	// (blank GUISkins and textures: "GUISkin <path> <styles>" or "Texture2D <path>") and from the
	// text files under Resources/, all beside the program; paths ignore case, as the engine's do.
	public class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, string[]> manifest;

		internal static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		internal static void Clear() { loaded.Clear(); }

		internal static void Register(string path, Object asset) { loaded[path] = asset; }

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			return loaded[path] = Placeholder(path) ?? Text(path);
		}

		static Object Placeholder(string path)
		{
			if (manifest == null)
				manifest = File.ReadAllLines(Path.Combine(Folder, "Placeholders.manifest"))
					.Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Trim().Split(' '))
					.ToDictionary(p => string.Join(" ", p.Skip(1).Take(p.Length - (p[0] == "GUISkin" ? 2 : 1))), p => p, StringComparer.OrdinalIgnoreCase);
			string[] entry;
			if (!manifest.TryGetValue(path, out entry)) return null;
			if (entry[0] == "Texture2D") return Engine.Blank<Texture2D>(path);
			GUISkin skin = Engine.Blank<GUISkin>(path);
			skin.styles = Enumerable.Range(0, int.Parse(entry[entry.Length - 1])).Select(i => BlankStyle(path + "[" + i + "]")).ToArray();
			skin.labelStyle = BlankStyle(path + ".label");
			return skin;
		}

		// A blank style has a size, so the rects the game computes from it can be clicked.
		static GUIStyle BlankStyle(string name)
		{
			GUIStyle s = new GUIStyle { name = name, fixedWidth = 100, fixedHeight = 60 };
			s.normal.texture = Engine.Blank<Texture2D>(name);
			return s;
		}

		static Object Text(string path)
		{
			string file = Path.Combine(Folder, path + ".txt");
			if (!File.Exists(file)) return null;
			TextAsset t = Engine.Blank<TextAsset>(Path.GetFileName(path));
			t.content = File.ReadAllText(file);
			return t;
		}
	}

	public class TextAsset : Object
	{
		internal string content = "";
		public string text { get { return content; } }
	}

	// A real HTTP GET; a coroutine that yields it resumes once the answer is in.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;

		public WWW(string url) { request = client.GetStringAsync(url); }

		/// <summary>
		/// Blocks the calling thread for up to ten seconds, and the frame loop calls it for a
		/// coroutine that yields this object; Unity's WWW never blocks.
		/// </summary>
		internal void Wait()
		{
			try { request.Wait(TimeSpan.FromSeconds(10)); }
			catch (AggregateException) { }
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
		public string error
		{
			get
			{
				if (!request.IsCompleted) return null;
				return request.IsFaulted ? request.Exception.InnerException.Message : request.IsCanceled ? "timed out" : null;
			}
		}
	}
}

namespace EngineStandIn
{
	public static partial class Engine
	{
		/// <summary>The file that keeps PlayerPrefs.</summary>
		public static string PlayerPrefsPath = "playerprefs.txt";

		/// <summary>Makes Resources.Load(path) return this asset (the host's prefabs).</summary>
		public static void Register(string path, UnityEngine.Object asset) { UnityEngine.Resources.Register(path, asset); }
	}
}
