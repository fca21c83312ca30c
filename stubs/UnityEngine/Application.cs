// Engine stand-in: UnityEngine.Application and AsyncOperation - Unity 4 scene loading and quitting.
namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get { return Host.LoadedLevelName; } }
		public static int targetFrameRate { get; set; } = -1;

		public static void LoadLevel(string name) { Host.RequestLoad(name, false, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(name, false, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Host.RequestLoad(name, true, true); }

		public static void Quit() { Host.RequestQuit(); }
		public static void CancelQuit() { Host.CancelQuit(); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		public float progress { get; internal set; }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
		internal void Complete() { isDone = true; progress = 1f; }
	}
}
