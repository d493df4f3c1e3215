// Stand-in for the engine's immediate-mode GUI: each call records the control drawn (kind, text, style
// name, rect on the screen, enabled); a button or toggle returns true in the frame the host presses it.
using System.Collections.Generic;
using System.Linq;
using EngineStandIn;

namespace UnityEngine
{
	public class GUI
	{
		internal static List<Control> drawing = new List<Control>(), lastScreen = new List<Control>();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		internal static Control pressTarget;
		internal static Vector2? clickPoint;
		static bool pressUsed;

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		/// <summary>
		/// The color is kept but no recorded control carries it, so tinting changes nothing here,
		/// while Unity tints every control drawn after it.
		/// </summary>
		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;

		internal static void Clear()
		{
			drawing = new List<Control>();
			lastScreen = new List<Control>();
			pressTarget = null;
			clickPoint = null;
		}

		internal static void BeginFrame()
		{
			drawing = new List<Control>();
			groups.Clear();
			offset = Vector2.zero;
			matrix = Matrix4x4.identity;
			color = Color.white;
			enabled = true;
			pressUsed = false;
		}

		internal static void EndFrame()
		{
			lastScreen = drawing;
			pressTarget = null;
			clickPoint = null;
		}

		static bool Record(string kind, Rect r, string text, string style, bool pressable)
		{
			Vector2 a = matrix.MultiplyPoint(r.x + offset.x, r.y + offset.y);
			Vector2 b = matrix.MultiplyPoint(r.x + offset.x + r.width, r.y + offset.y + r.height);
			Control c = new Control { Number = drawing.Count, Kind = kind, Text = text ?? "", Style = style, Rect = new Rect(a.x, a.y, b.x - a.x, b.y - a.y), Enabled = enabled };
			c.Occurrence = drawing.Count(d => d.SameAs(c));
			drawing.Add(c);
			if (!pressable || !enabled || pressUsed) return false;
			if (pressTarget != null ? pressTarget.SameAs(c) && pressTarget.Occurrence == c.Occurrence : clickPoint.HasValue && c.Rect.Contains(clickPoint.Value))
				return pressUsed = true;
			return false;
		}

		static string Name(GUIStyle style) { return style == null ? "" : style.name; }
		static string Name(Texture t) { return t ? t.name : "(none)"; }

		/// <summary>
		/// Only shifts later rects by the group's corner in this stub; Unity's group also clips its
		/// contents to the rect.
		/// </summary>
		public static void BeginGroup(Rect r)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + r.x, offset.y + r.y);
		}
		public static void EndGroup() { if (groups.Count > 0) offset = groups.Pop(); }

		/// <summary>
		/// No scroll bars are drawn, both styles are ignored and content is not clipped to position
		/// here, unlike Unity, which draws the bars and clips the view.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontal, GUIStyle vertical)
		{
			// As in the engine, the view scrolls no further than its content.
			scrollPosition = new Vector2(Mathf.Clamp(scrollPosition.x, 0, System.Math.Max(0, viewRect.width - position.width)), Mathf.Clamp(scrollPosition.y, 0, System.Math.Max(0, viewRect.height - position.height)));
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y);
			return scrollPosition;
		}
		public static void EndScrollView() { EndGroup(); }

		public static void Box(Rect r, string text, GUIStyle style) { Record("Box", r, text, Name(style), false); }
		public static bool Button(Rect r, string text) { return Record("Button", r, text, "button", true); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Record("Button", r, text, Name(style), true); }
		public static void Label(Rect r, string text) { Record("Label", r, text, "label", false); }
		public static void Label(Rect r, string text, GUIStyle style) { Record("Label", r, text, Name(style), false); }
		public static void Label(Rect r, Texture image) { Record("Texture", r, Name(image), "label", false); }
		public static void DrawTexture(Rect r, Texture image) { Record("Texture", r, Name(image), "", false); }
		public static void DrawTextureWithTexCoords(Rect r, Texture image, Rect texCoords) { Record("Texture", r, Name(image), "", false); }
		public static bool Toggle(Rect r, bool value, string text, GUIStyle style)
		{
			return Record(value ? "Toggle(on)" : "Toggle(off)", r, text, Name(style), true) ? !value : value;
		}

		internal static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
		{
			matrix = Matrix4x4.Mul(Matrix4x4.ScaleAround(new Vector2(pivot.x + offset.x, pivot.y + offset.y), scale), matrix);
		}
	}

	public class GUIUtility
	{
		/// <summary>
		/// Always 0 in this stub; in Unity it holds the id of the control being pressed or dragged.
		/// </summary>
		public static int hotControl { get { return 0; } }
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { GUI.ScaleAroundPivot(scale, pivotPoint); }
	}

	public sealed class GUISkin : Object
	{
		internal GUIStyle[] styles;
		internal GUIStyle labelStyle;
		public GUIStyle[] customStyles { get { return styles; } }
		public GUIStyle label { get { return labelStyle; } }
	}

	public class GUIStyle
	{
		internal string name = "";
		float width, height;
		readonly GUIStyleState normalState = new GUIStyleState();

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			width = other.width;
			height = other.height;
			normalState.texture = other.normalState.texture;
		}

		public static GUIStyle none { get { return new GUIStyle { name = "none" }; } }
		public float fixedWidth { get { return width; } set { width = value; } }
		public float fixedHeight { get { return height; } set { height = value; } }
		public GUIStyleState normal { get { return normalState; } }
		/// <summary>
		/// These setters drop their values here, while Unity's style uses them to lay out and draw
		/// text.
		/// </summary>
		public TextAnchor alignment { set { } }
		public int fontSize { set { } }
		public FontStyle fontStyle { set { } }
		public bool wordWrap { set { } }
	}

	public class GUIStyleState
	{
		internal Texture2D texture;
		public Texture2D background { get { return texture; } }
		public Color textColor { set { } }
	}

	/// <summary>
	/// Both members are 0 in this stub, whereas Unity's UpperCenter and Bold are 1.
	/// </summary>
	public enum TextAnchor { UpperCenter }
	public enum FontStyle { Bold }
}

namespace EngineStandIn
{
	/// <summary>One control drawn in a frame, as the host's screen lists it.</summary>
	public sealed class Control
	{
		public int Number;
		public string Kind, Text, Style;
		public UnityEngine.Rect Rect;
		public bool Enabled;
		internal int Occurrence;

		internal bool SameAs(Control o) { return o.Kind.Split('(')[0] == Kind.Split('(')[0] && o.Text == Text && o.Style == Style; }
		public bool Pressable { get { return Kind == "Button" || Kind.StartsWith("Toggle"); } }
		public override string ToString()
		{
			return "[" + Number + "] " + Kind + " \"" + Text.Replace("\n", "\\n") + "\"" + (Style == "" ? "" : " " + Style) + " @ " + Rect + (Enabled ? "" : " (disabled)");
		}
	}

	public static partial class Engine
	{
		/// <summary>The controls of the last frame, numbered.</summary>
		public static IReadOnlyList<Control> Screen { get { return UnityEngine.GUI.lastScreen; } }

		/// <summary>Presses control N of the last screen in the next frame (a click at its centre).</summary>
		public static bool Press(int number)
		{
			if (number < 0 || number >= Screen.Count || !Screen[number].Pressable) return false;
			UnityEngine.GUI.pressTarget = Screen[number];
			UnityEngine.Input.Click(Screen[number].Rect.center);
			return true;
		}

		/// <summary>Presses the first button or toggle of the last screen with this text or style name.</summary>
		public static bool Press(string textOrStyle)
		{
			string key = textOrStyle.Trim();
			Control c = Screen.FirstOrDefault(s => s.Pressable && s.Enabled && string.Equals(s.Text.Trim(), key, System.StringComparison.OrdinalIgnoreCase))
				?? Screen.FirstOrDefault(s => s.Pressable && s.Enabled && string.Equals(s.Style, key, System.StringComparison.OrdinalIgnoreCase));
			return c != null && Press(c.Number);
		}

		/// <summary>A mouse click at screen point (x, y), y down from the top: the mouse goes down there in the next frame and the first control under it is pressed.</summary>
		public static void Click(float x, float y)
		{
			UnityEngine.GUI.clickPoint = new UnityEngine.Vector2(x, y);
			UnityEngine.Input.Click(new UnityEngine.Vector2(x, y));
		}
	}
}
