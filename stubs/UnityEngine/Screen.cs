// Engine stand-in: UnityEngine.Screen - the window size and mode, kept as values (nothing is drawn).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; set; }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		internal static void Reset() { SetResolution(640, 480, false); }
	}
}
