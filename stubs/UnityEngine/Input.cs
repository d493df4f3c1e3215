// Stand-in for the engine's input: keys, the Jump button (the space key), the mouse and touches, as the
// host sets them for the coming frames.
using System;
using System.Collections.Generic;
using EngineStandIn;

namespace UnityEngine
{
	public class Input
	{
		static readonly Dictionary<string, int> holds = new Dictionary<string, int>();
		static HashSet<string> held = new HashSet<string>(), wasHeld = new HashSet<string>();
		static Vector2? pendingClick;
		static Vector3 mouse;
		static readonly Gyroscope gyroscope = new Gyroscope();

		internal static void Clear()
		{
			holds.Clear();
			held.Clear();
			wasHeld.Clear();
			pendingClick = null;
			mouse = Vector3.zero;
		}

		internal static void Hold(string name, int frames) { holds[name] = Math.Max(frames, 1); }

		// A click is the left mouse button down for one frame at a screen point given top-down.
		internal static void Click(Vector2 point)
		{
			pendingClick = point;
			Hold("Mouse0", 1);
		}

		internal static void BeginFrame()
		{
			wasHeld = held;
			held = new HashSet<string>(holds.Keys);
			if (pendingClick.HasValue) mouse = new Vector3(pendingClick.Value.x, Screen.height - pendingClick.Value.y, 0);
			pendingClick = null;
		}

		internal static void EndFrame()
		{
			foreach (string k in new List<string>(holds.Keys))
				if (--holds[k] <= 0) holds.Remove(k);
		}

		static bool Down(string k) { return held.Contains(k) && !wasHeld.Contains(k); }
		static bool Up(string k) { return !held.Contains(k) && wasHeld.Contains(k); }

		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return Down(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return Up(key.ToString()); }
		// The Jump button is the space key.
		public static bool GetButton(string button) { return held.Contains(ButtonKey(button)); }
		public static bool GetButtonDown(string button) { return Down(ButtonKey(button)); }
		public static bool GetButtonUp(string button) { return Up(ButtonKey(button)); }
		static string ButtonKey(string button) { return button == "Jump" ? "Space" : button; }
		public static bool GetMouseButton(int button) { return held.Contains("Mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return Down("Mouse" + button); }
		public static bool GetMouseButtonUp(int button) { return Up("Mouse" + button); }
		public static float GetAxis(string axis) { return 0f; }
		public static bool anyKey { get { return held.Count > 0; } }
		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Gyroscope gyro { get { return gyroscope; } }
	}

	public struct Touch
	{
		internal int id, taps;
		internal TouchPhase touchPhase;
		internal Vector2 point;
		public int fingerId { get { return id; } }
		public TouchPhase phase { get { return touchPhase; } }
		public Vector2 position { get { return point; } }
		public int tapCount { get { return taps; } }
	}

	public enum TouchPhase { Began, Ended = 3, Canceled = 4 }

	public enum KeyCode { A = 97, B = 98, D = 100, F = 102, G = 103, S = 115, Return = 13, Escape = 27 }

	public class Gyroscope
	{
		public bool enabled { set { } }
	}
}

namespace EngineStandIn
{
	public static partial class Engine
	{
		/// <summary>Holds a key (a KeyCode name such as Escape or Return, or Space for the Jump button) for the next frames; one frame is a tap.</summary>
		public static void Key(string name, int frames = 1)
		{
			string k = name.Trim();
			if (k.Equals("jump", StringComparison.OrdinalIgnoreCase) || k.Equals("space", StringComparison.OrdinalIgnoreCase)) k = "Space";
			else if (k.Equals("enter", StringComparison.OrdinalIgnoreCase)) k = "Return";
			else
			{
				UnityEngine.KeyCode code;
				if (Enum.TryParse(k, true, out code)) k = code.ToString();
			}
			UnityEngine.Input.Hold(k, frames);
		}
	}
}
