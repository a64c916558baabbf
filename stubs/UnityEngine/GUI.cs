// Stand-in for the Unity engine's immediate-mode GUI. It draws nothing: each control a script draws in
// OnGUI is recorded in the frame's draw list (kind, screen rect after group/window/scroll offsets and
// clipped by the groups and scroll views around it, caption or texture name, colour alpha, enabled). A
// click fed by the start program (GUI coordinates, origin top-left) goes to the first enabled button,
// toggle or grid cell drawn that frame whose visible rect holds it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] m_pixels;
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_pixels = new Color[Math.Max(0, width * height)];
		}
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) m_pixels[y * width + x] = color; }
		/// <summary>
		/// Apply does nothing here; in Unity it uploads the pixels set since the last Apply to the
		/// graphics card.
		/// </summary>
		public void Apply() { }
	}

	public class Font : Object
	{
		public Material material;
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
	}

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public float fixedWidth, fixedHeight;
	}

	public class GUISkin : Object
	{
		public GUIStyle horizontalScrollbar = new GUIStyle(), verticalScrollbar = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	/// <summary>One control drawn in a frame.</summary>
	public sealed class DrawItem
	{
		public string kind;
		public Rect rect;
		public string caption;
		public float alpha;
		public bool enabled;
		internal long window = -1;
		public override string ToString()
		{
			return string.Format("{0} \"{1}\" {2}{3}{4}", kind, caption, rect, alpha < 1 ? string.Format(" alpha {0:F2}", alpha) : "", enabled ? "" : " disabled");
		}
	}

	/// <summary>
	/// Only Repaint exists in this stub; Unity also runs OnGUI for layout, mouse and keyboard
	/// events, each with its own type.
	/// </summary>
	public enum EventType { Repaint }
	/// <summary>The GUI event OnGUI runs for. The stand-in calls OnGUI once a frame, as its repaint.</summary>
	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public static class GUIUtility
	{
		public static int hotControl;
		/// <summary>
		/// The body is empty, so GUI.matrix is left as it was; in Unity this rotates GUI.matrix
		/// around the pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot) { }
	}

	public class GUI
	{
		public delegate void WindowFunction(int id);

		static GUISkin s_defaultSkin;
		/// <summary>Each open group, scroll view or window: where its content starts and the screen rect it clips to.</summary>
		static readonly Stack<KeyValuePair<Vector2, Rect>> s_offsets = new Stack<KeyValuePair<Vector2, Rect>>();
		static List<DrawItem> s_items = new List<DrawItem>();
		static Vector2? s_click;
		static int s_controlId;
		static long s_window = -1;
		static int s_script;

		public static GUISkin skin;
		public static Color color = Color.white;
		public static bool enabled = true;
		/// <summary>
		/// depth and matrix are stored but never read by Record; in Unity depth orders the OnGUI of
		/// different scripts and matrix transforms every control.
		/// </summary>
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		/// <summary>The controls drawn in the last complete frame.</summary>
		public static List<DrawItem> lastFrame { get; private set; }
		/// <summary>Feeds a click (GUI coordinates, origin top-left) to the next frame's OnGUI.</summary>
		public static void Click(Vector2 point) { s_click = point; }

		internal static Vector2 Offset { get { return s_offsets.Count > 0 ? s_offsets.Peek().Key : Vector2.zero; } }
		/// <summary>A rect in the innermost group's coordinates as it shows on screen: offset, then clipped to the group.</summary>
		static Rect Visible(Rect r)
		{
			Vector2 o = Offset;
			r = new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
			if (s_offsets.Count == 0) return r;
			Rect c = s_offsets.Peek().Value;
			if (r.x >= c.x && r.y >= c.y && r.xMax <= c.xMax && r.yMax <= c.yMax) return r;
			float x = Math.Min(Math.Max(r.x, c.x), c.xMax), y = Math.Min(Math.Max(r.y, c.y), c.yMax);
			return new Rect(x, y, Math.Max(0, Math.Min(r.xMax, c.xMax) - x), Math.Max(0, Math.Min(r.yMax, c.yMax) - y));
		}
		static void Push(Vector2 offset, Rect clip) { s_offsets.Push(new KeyValuePair<Vector2, Rect>(offset, clip)); }

		internal static void Reset()
		{
			s_defaultSkin = null; skin = null; s_click = null; s_items = new List<DrawItem>(); lastFrame = new List<DrawItem>();
			color = Color.white; enabled = true; depth = 0; GUIUtility.hotControl = 0;
		}
		internal static void BeginFrame()
		{
			s_items = new List<DrawItem>();
			GUIUtility.hotControl = 0;
			s_controlId = 0;
		}
		internal static void EndFrame()
		{
			lastFrame = s_items;
			s_click = null;
		}
		internal static void BeginScript()
		{
			if (s_defaultSkin == null) s_defaultSkin = new GUISkin { name = "default" };
			skin = s_defaultSkin;
			color = Color.white;
			enabled = true;
			depth = 0;
			s_offsets.Clear();
			s_script++;
		}
		internal static void EndScript() { s_offsets.Clear(); }

		static DrawItem Record(string kind, Rect r, string caption)
		{
			DrawItem item = new DrawItem { kind = kind, rect = Visible(r), caption = caption ?? "", alpha = color.a, enabled = enabled, window = s_window };
			s_items.Add(item);
			return item;
		}
		internal static void RecordText(Rect r, string text, float alpha)
		{
			s_items.Add(new DrawItem { kind = "Text", rect = r, caption = text ?? "", alpha = alpha, enabled = true });
		}
		/// <summary>
		/// Unity's Button returns true only while handling the mouse-up event; here the click is
		/// taken in the single OnGUI call of the frame.
		/// </summary>
		static bool TakeClick(DrawItem item)
		{
			s_controlId++;
			if (!item.enabled || !s_click.HasValue || !item.rect.Contains(s_click.Value)) return false;
			s_click = null;
			GUIUtility.hotControl = s_controlId;
			return true;
		}
		static string Caption(string text, Texture image, GUIStyle style)
		{
			if (!string.IsNullOrEmpty(text)) return text;
			if (image != null) return image.name;
			if (style != null && style.normal != null && style.normal.background != null) return style.normal.background.name;
			return "";
		}

		public static void Label(Rect position, string text) { Record("Label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, Caption(text, null, style)); }
		public static void Label(Rect position, Texture image) { Record("Label", position, Caption(null, image, null)); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", position, Caption(null, image, style)); }
		public static void Label(Rect position, GUIContent content) { Record("Label", position, Caption(content.text, content.image, null)); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Record("Label", position, Caption(content.text, content.image, style)); }
		public static void Box(Rect position, string text) { Record("Box", position, text); }

		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, Caption(null, image, null)); }
		/// <summary>
		/// scaleMode, alphaBlend and imageAspect are ignored; Unity uses them to fit and blend the
		/// image inside the rect.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }

		public static bool Button(Rect position, string text) { return TakeClick(Record("Button", position, text)); }
		public static bool Button(Rect position, string text, GUIStyle style) { return TakeClick(Record("Button", position, Caption(text, null, style))); }
		public static bool Button(Rect position, Texture image) { return TakeClick(Record("Button", position, Caption(null, image, null))); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return TakeClick(Record("Button", position, Caption(null, image, style))); }
		public static bool Button(Rect position, GUIContent content) { return TakeClick(Record("Button", position, Caption(content.text, content.image, null))); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return TakeClick(Record("Button", position, Caption(content.text, content.image, style))); }

		public static bool Toggle(Rect position, bool value, string text) { return Toggle(position, value, text, null); }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			DrawItem item = Record(value ? "Toggle(on)" : "Toggle(off)", position, Caption(text, null, style));
			return TakeClick(item) ? !value : value;
		}
		public static bool Toggle(Rect position, bool value, Texture image, GUIStyle style)
		{
			DrawItem item = Record(value ? "Toggle(on)" : "Toggle(off)", position, Caption(null, image, style));
			return TakeClick(item) ? !value : value;
		}
		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style)
		{
			DrawItem item = Record(value ? "Toggle(on)" : "Toggle(off)", position, Caption(content.text, content.image, style));
			return TakeClick(item) ? !value : value;
		}

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return SelectionGrid(position, selected, texts, xCount, null); }
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
		{
			int rows = (texts.Length + xCount - 1) / Math.Max(1, xCount);
			float w = position.width / Math.Max(1, xCount), h = position.height / Math.Max(1, rows);
			int result = selected;
			for (int i = 0; i < texts.Length; i++)
			{
				Rect cell = new Rect(position.x + (i % xCount) * w, position.y + (i / xCount) * h, w, h);
				if (TakeClick(Record(i == selected ? "Grid(on)" : "Grid", cell, texts[i]))) result = i;
			}
			return result;
		}

		public static void BeginGroup(Rect position) { BeginGroup(position, (GUIStyle)null); }
		public static void BeginGroup(Rect position, GUIStyle style)
		{
			Vector2 o = Offset;
			Push(new Vector2(o.x + position.x, o.y + position.y), Visible(position));
		}
		public static void EndGroup() { if (s_offsets.Count > 0) s_offsets.Pop(); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			// The scroll position stays inside the content: at most the content's size less the view's.
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height));
			Vector2 o = Offset;
			Push(new Vector2(o.x + position.x - scrollPosition.x + viewRect.x, o.y + position.y - scrollPosition.y + viewRect.y), Visible(position));
			return scrollPosition;
		}
		/// <summary>
		/// The scrollbar flags and styles are ignored and no scrollbar is recorded; Unity draws
		/// scrollbars for these.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			return BeginScrollView(position, scrollPosition, viewRect);
		}
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			return BeginScrollView(position, scrollPosition, viewRect);
		}
		public static void EndScrollView() { EndGroup(); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, text, null); }
		/// <summary>One window a frame per id and script: a later call with the same id replaces what the earlier drew.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			long key = ((long)s_script << 32) | (uint)id;
			s_items.RemoveAll(i => i.window == key);
			long outer = s_window;
			s_window = key;
			Record("Window", clientRect, text);
			Vector2 o = Offset;
			// Content is clipped to the enclosing group, or to a huge rect at top level, not to
			// clientRect; Unity clips window content to the window.
			Push(new Vector2(o.x + clientRect.x, o.y + clientRect.y), s_offsets.Count > 0 ? s_offsets.Peek().Value : new Rect(-1e9f, -1e9f, 2e9f, 2e9f));
			try { func(id); }
			finally { s_offsets.Pop(); s_window = outer; }
			return clientRect;
		}
		public static Rect Window(int id, Rect clientRect, WindowFunction func, Texture image, GUIStyle style)
		{
			return Window(id, clientRect, func, image != null ? image.name : "", style);
		}
		/// <summary>
		/// Both are empty here; Unity changes which window has focus and which is drawn on top.
		/// </summary>
		public static void FocusWindow(int windowID) { }
		public static void BringWindowToFront(int windowID) { }
	}

	public struct Matrix4x4
	{
		/// <summary>
		/// This stub's matrix holds no elements; Unity's identity has ones on its diagonal.
		/// </summary>
		public static Matrix4x4 identity { get { return new Matrix4x4(); } }
	}
}
