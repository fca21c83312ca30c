// Engine stand-in: UnityEngine.GUI - immediate-mode controls; a click the host queued on a control's
// text is delivered to the first control with that text in the next OnGUI pass.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static readonly List<string> queued = new List<string>();
		static List<string> pending = new List<string>();

		public static Color color { get; set; } = Color.white;

		/// <summary>Queues a click on the control showing this text.</summary>
		public static void Click(string text) { queued.Add(text); }

		static bool Clicked(string text) { return pending.Remove(text); }

		public static bool Button(Rect position, string text) { return Clicked(text); }
		public static bool Toggle(Rect position, bool value, string text) { return Clicked(text) ? !value : value; }
		public static void Box(Rect position, string text) { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }

		internal static void BeginFrame() { pending = new List<string>(queued); queued.Clear(); }
		internal static void EndFrame()
		{
			foreach (var text in pending) Debug.LogWarning("GUI: no control '" + text + "' to click");
			pending.Clear();
		}
		internal static void Reset() { queued.Clear(); pending.Clear(); color = Color.white; }
	}
}
