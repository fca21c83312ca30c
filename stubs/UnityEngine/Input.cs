// Engine stand-in: UnityEngine.Input - key, button, axis and pointer state that the host sets for each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
	}

	public static class Input
	{
		static readonly Dictionary<string, float> current = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, float> previous = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);

		internal static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }
		static float Now(string name) { return current.TryGetValue(name, out var v) ? v : 0f; }
		static float Before(string name) { return previous.TryGetValue(name, out var v) ? v : 0f; }

		public static bool GetKey(string name) { return Now(name) != 0f; }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(string name) { return Now(name) != 0f && Before(name) == 0f; }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKeyUp(string name) { return Now(name) == 0f && Before(name) != 0f; }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
		public static bool GetButton(string name) { return GetKey(name); }
		public static float GetAxis(string name) { return Now(name); }
		public static float GetAxisRaw(string name) { return Now(name); }
		static Vector3 mouse;
		/// <summary>The pointer in screen pixels, where the host last put it (at first the corner).</summary>
		public static Vector3 mousePosition { get { return mouse; } }
		public static void SetMousePosition(float x, float y) { mouse = new Vector3(x, y, 0f); }

		/// <summary>Sets a key, button or axis (by name, case-insensitive) until it is set again.</summary>
		public static void Set(string name, float value) { if (value == 0f) current.Remove(name); else current[name] = value; }

		internal static void EndFrame() { previous = new Dictionary<string, float>(current, StringComparer.OrdinalIgnoreCase); }
		internal static void Reset() { current.Clear(); previous.Clear(); mouse = Vector3.zero; }
	}
}
