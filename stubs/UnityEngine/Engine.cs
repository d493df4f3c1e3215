// Stand-in for the engine's player loop: scenes, the frame, script messages, coroutines, destruction,
// instantiation and the log. The host (example/) and the tests drive it through EngineStandIn.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EngineStandIn
{
	public enum LogKind { Log, Warning, Error }

	public sealed class LogEntry
	{
		public LogKind Kind;
		public string Text;
		public override string ToString() { return Kind + ": " + Text; }
	}

	public static partial class Engine
	{
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static List<Component> deferredWake;
		internal static bool buildingAssets;

		static Action<int> buildScene;
		static string[] sceneNames = new string[0];
		internal static int pendingLevel = -1, loadedLevel;

		/// <summary>Where what the game logs is written; null keeps it in the log only.</summary>
		public static TextWriter Output = Console.Out;
		public static readonly List<LogEntry> Log = new List<LogEntry>();
		public static IEnumerable<string> Errors { get { return Log.Where(e => e.Kind == LogKind.Error).Select(e => e.Text); } }
		public static int FrameCount { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static string LoadedSceneName { get { return loadedLevel < sceneNames.Length ? sceneNames[loadedLevel] : loadedLevel.ToString(); } }
		public static SystemLanguage SystemLanguage = SystemLanguage.English;

		/// <summary>Registers the code that builds each scene (index = level) and loads scene 0.</summary>
		public static void Start(Action<int> build, params string[] names)
		{
			Reset();
			buildScene = build;
			sceneNames = names;
			LoadNow(0);
		}

		/// <summary>Destroys every object and returns time, input, screen and log to their start.</summary>
		public static void Reset(int seed = 0)
		{
			foreach (GameObject g in sceneObjects.ToArray()) Obliterate(g);
			sceneObjects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			Log.Clear();
			FrameCount = 0;
			QuitRequested = false;
			pendingLevel = -1;
			Time.now = 0; Time.delta = 0; Time.scale = 1;
			Input.Clear();
			GUI.Clear();
			Resources.Clear();
			PlayerPrefs.Reload();
			UnityEngine.Random.source = seed == 0 ? new System.Random() : new System.Random(seed);
		}

		public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Frame(); }

		/// <summary>One frame: Start, Update, coroutines, LateUpdate, OnGUI, end-of-frame coroutines, destroys, a pending load.</summary>
		public static void Frame()
		{
			FrameCount++;
			// Each frame lasts a fixed sixtieth of a second times timeScale, whatever real time
			// passes, while Unity measures real frame time; FixedUpdate is never called, as only
			// Update, LateUpdate and OnGUI are bound.
			Time.delta = FrameTime * Time.scale;
			Time.now += Time.delta;
			Input.BeginFrame();
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b) && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b) && b.started) Call(b, b.messages.update);
			StepCoroutines(false);
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b) && b.started) Call(b, b.messages.lateUpdate);
			GUI.BeginFrame();
			// OnGUI runs once a frame here, while Unity may call it several times a frame, once
			// for each GUI event such as layout and repaint.
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b) && b.started) Call(b, b.messages.onGUI);
			GUI.EndFrame();
			StepCoroutines(true);
			// Destroyed objects and components, and those removed by a level load, get no
			// OnDisable or OnDestroy message here, while Unity sends both.
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			if (pendingLevel >= 0) LoadNow(pendingLevel);
			Input.EndFrame();
		}

		/// <summary>What the engine does when the application ends: OnApplicationQuit to every script, then the preferences are written.</summary>
		public static void Quit()
		{
			SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		static void SendToAll(string message, object value)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (!b.destroyed && b.owner.activeInHierarchy) Send(b, message, value);
		}

		/// <summary>Builds a prefab or other asset: objects made inside are kept out of the scene and never woken.</summary>
		public static GameObject AsAsset(Func<GameObject> build)
		{
			bool was = buildingAssets;
			buildingAssets = true;
			try { return build(); }
			finally { buildingAssets = was; }
		}

		/// <summary>A blank named asset (AudioClip, Material, Texture2D, Font...), standing in for missing art.</summary>
		public static T Blank<T>(string name) where T : Object
		{
			T o = (T)Activator.CreateInstance(typeof(T), true);
			o.objectName = name;
			return o;
		}

		public static void SetLayer(GameObject g, string layer) { g.layer = LayerMask.NameToLayer(layer); }

		internal static void LoadLevel(int level) { pendingLevel = level; }
		internal static int SceneIndex(string name) { return Array.IndexOf(sceneNames, name); }

		static void LoadNow(int level)
		{
			pendingLevel = -1;
			foreach (GameObject g in sceneObjects.ToArray())
				if (!g.destroyed && g.transform.parentTransform == null && !g.keepOnLoad) Obliterate(g);
			Sweep();
			loadedLevel = level;
			deferredWake = new List<Component>();
			try { buildScene(level); }
			finally
			{
				List<Component> wake = deferredWake;
				deferredWake = null;
				foreach (Component c in wake.Distinct())
					if (!c.destroyed && c.owner.activeInHierarchy) Wake(c);
			}
		}

		// A component wakes when it is added to an active object; while a scene is being built the
		// whole scene wakes afterwards, in the order its components were added.
		internal static void Wake(Component c)
		{
			if (deferredWake != null) { deferredWake.Add(c); return; }
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed || b.owner.isAsset) return;
			if (!b.awoken)
			{
				b.awoken = true;
				b.messages = Messages.For(b);
				Send(b, "Awake");
			}
			if (b.isEnabled && !b.destroyed && b.owner.activeInHierarchy) Send(b, "OnEnable");
		}

		static bool Live(Behaviour b) { return b.awoken && b.isEnabled && !b.destroyed && !b.owner.pendingDestroy && b.owner.activeInHierarchy; }

		// The live, active scene objects that match; the match is tested first, as it is cheaper than walking the parents.
		internal static GameObject[] ActiveObjects(Func<GameObject, bool> match) { return sceneObjects.Where(g => match(g) && !g.destroyed && g.activeInHierarchy).ToArray(); }

		internal static void KeepOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o is Component ? ((Component)o).owner : null);
			if (g != null) g.transform.root.owner.keepOnLoad = true;
		}

		internal static void ScheduleDestroy(Object o)
		{
			if (!o) return;
			GameObject g = o as GameObject;
			if (g != null)
				foreach (Transform t in g.transform.Descendants(true)) t.owner.pendingDestroy = true;
			toDestroy.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject) Obliterate((GameObject)o);
			else if (o is Component && !(o is Transform))
			{
				o.destroyed = true;
				((Component)o).owner.components.Remove((Component)o);
			}
			else o.destroyed = true;
			Sweep();
		}

		static void Obliterate(GameObject g)
		{
			Transform parent = g.transform.parentTransform;
			if (parent != null) parent.children.Remove(g.transform);
			foreach (Transform t in g.transform.Descendants(true))
			{
				t.owner.destroyed = true;
				foreach (Component c in t.owner.components) c.destroyed = true;
			}
		}

		static void Sweep()
		{
			sceneObjects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
		}

		// ---- messages ----

		internal static bool SendToObject(GameObject g, string method, object value)
		{
			if (!g.activeInHierarchy || g.isAsset) return false;
			bool received = false;
			foreach (Component c in g.components.ToArray())
				if (c is Behaviour && !c.destroyed) received |= Send((Behaviour)c, method, value);
			return received;
		}

		internal static bool Send(Behaviour b, string method, object value = null)
		{
			MethodInfo m = Messages.Find(b.GetType(), method);
			if (m == null) return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				args = new[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
			}
			try
			{
				IEnumerator routine = m.Invoke(b, args) as IEnumerator;
				if (routine != null && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
			return true;
		}

		static void Call(Behaviour b, Action a)
		{
			if (a == null) return;
			try { a(); }
			catch (Exception e) { LogException(e); }
		}

		internal static void LogException(Exception e) { Write(LogKind.Error, e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		internal static void Write(LogKind kind, string text)
		{
			Log.Add(new LogEntry { Kind = kind, Text = text });
			if (Output != null) Output.WriteLine(kind == LogKind.Log ? text : kind.ToString().ToUpperInvariant() + ": " + text);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
				c.waitingFor = c.routine.Current;
				c.stepFrame = FrameCount;
				WaitForSeconds w = c.waitingFor as WaitForSeconds;
				if (w != null) c.resumeAt = Time.now + w.seconds;
			}
			catch (Exception e)
			{
				c.done = true;
				LogException(e);
			}
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.owner.activeInHierarchy) { c.done = true; continue; }
				if (endOfFrame != c.waitingFor is WaitForEndOfFrame) continue;
				if (!endOfFrame && c.stepFrame == FrameCount) continue;
				if (Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static bool Ready(Coroutine c)
		{
			object w = c.waitingFor;
			if (w is WaitForSeconds) return Time.now >= c.resumeAt;
			// A coroutine yielding a WWW holds up the whole frame until the request ends or ten
			// seconds pass, while Unity keeps running frames and resumes it once the request is
			// done.
			if (w is WWW) { ((WWW)w).Wait(); return true; }
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}
	}

	// The script messages a behaviour's class declares, found by name on its run-time type, public or
	// private, with no parameter or one.
	internal sealed class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal Action update, lateUpdate, onGUI;

		internal static MethodInfo Find(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!cache.TryGetValue(type, out byName)) cache[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && !m.IsAbstract && m.GetParameters().Length <= 1);
			return byName[name] = found;
		}

		internal static Messages For(Behaviour b)
		{
			return new Messages { update = Bind(b, "Update"), lateUpdate = Bind(b, "LateUpdate"), onGUI = Bind(b, "OnGUI") };
		}

		static Action Bind(Behaviour b, string name)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null || m.GetParameters().Length != 0) return null;
			if (m.ReturnType != typeof(void)) return () => Engine.Send(b, name);
			return (Action)Delegate.CreateDelegate(typeof(Action), b, m);
		}
	}
}
