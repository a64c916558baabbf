// Stand-in for the Unity engine's Input: state fed by the start program (player/) between frames.
// Keys are held until released (GetKeyDown on the first frame), buttons are down for one frame, touches
// carry phases and their movement since the finger's last frame; mouse and touch coordinates have their
// origin bottom-left, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public int tapCount { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_newDown = new HashSet<KeyCode>();
		static readonly HashSet<string> s_buttons = new HashSet<string>();
		static readonly HashSet<string> s_newButtons = new HashSet<string>();
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		static readonly bool[] s_mouse = new bool[3];
		static List<Touch> s_touches = new List<Touch>();
		static readonly List<Touch> s_fed = new List<Touch>();
		/// <summary>Where each finger down was in its last frame.</summary>
		static readonly Dictionary<int, Vector2> s_lastTouch = new Dictionary<int, Vector2>();

		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;

		// ---- the host's side ----
		public static void PressKey(KeyCode k) { if (s_held.Add(k)) s_newDown.Add(k); }
		public static void ReleaseKey(KeyCode k) { s_held.Remove(k); }
		public static void PressButton(string name) { s_newButtons.Add(name); }
		public static void SetAxis(string name, float value) { s_axes[name] = value; }
		public static void SetMouseButton(int button, bool down) { s_mouse[button] = down; }
		/// <summary>Queues a touch for the next frame (position origin bottom-left); its delta is from the finger's last position.</summary>
		public static void FeedTouch(int fingerId, Vector2 position, TouchPhase phase, int tapCount)
		{
			s_fed.Add(new Touch { fingerId = fingerId, position = position, phase = phase, tapCount = tapCount, deltaTime = Time.Step });
		}
		internal static void BeginFrame()
		{
			s_down.Clear(); s_down.UnionWith(s_newDown); s_newDown.Clear();
			s_buttons.Clear(); s_buttons.UnionWith(s_newButtons); s_newButtons.Clear();
			s_touches = new List<Touch>();
			for (int i = 0; i < s_fed.Count; )
			{
				Touch t = s_fed[i];
				if (s_touches.Exists(x => x.fingerId == t.fingerId)) { i++; continue; }
				Vector2 last;
				if (t.phase != TouchPhase.Began && s_lastTouch.TryGetValue(t.fingerId, out last)) t.deltaPosition = t.position - last;
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) s_lastTouch.Remove(t.fingerId);
				else s_lastTouch[t.fingerId] = t.position;
				s_touches.Add(t);
				s_fed.RemoveAt(i);
			}
		}
		internal static void Reset()
		{
			s_held.Clear(); s_down.Clear(); s_newDown.Clear(); s_buttons.Clear(); s_newButtons.Clear(); s_axes.Clear();
			s_touches.Clear(); s_fed.Clear(); s_lastTouch.Clear(); Array.Clear(s_mouse, 0, 3);
			mousePosition = Vector3.zero; acceleration = Vector3.zero;
		}

		// ---- the scripts' side ----
		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetButtonDown(string name) { return s_buttons.Contains(name); }
		/// <summary>
		/// True only in the frame after PressButton, the same as GetButtonDown; Unity's GetButton
		/// stays true while the button is held.
		/// </summary>
		public static bool GetButton(string name) { return s_buttons.Contains(name); }
		/// <summary>
		/// An axis never set gives 0 here; Unity throws an ArgumentException for an axis name not
		/// set up in its input settings.
		/// </summary>
		public static float GetAxis(string name) { float v; return s_axes.TryGetValue(name, out v) ? v : 0f; }
		public static bool GetMouseButton(int button) { return s_mouse[button]; }
		public static bool anyKey { get { return s_held.Count > 0 || s_buttons.Count > 0 || s_mouse[0] || s_mouse[1]; } }
		/// <summary>
		/// Mouse presses do not count here; Unity's anyKeyDown is also true on the first frame of a
		/// mouse button press.
		/// </summary>
		public static bool anyKeyDown { get { return s_down.Count > 0 || s_buttons.Count > 0; } }
		public static int touchCount { get { return s_touches.Count; } }
		public static Touch[] touches { get { return s_touches.ToArray(); } }
		public static Touch GetTouch(int index) { return s_touches[index]; }
	}
}
