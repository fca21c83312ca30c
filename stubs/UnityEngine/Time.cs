// Engine stand-in: UnityEngine.Time - fixed steps of 1/60 s; nothing reads the wall clock.
namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 60f;
		static float scale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float maximumDeltaTime { get; set; } = 1f / 3f;
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - Host.LevelLoadTime; } }
		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			// realtimeSinceStartup moves only once per frame here; in Unity it also advances
			// within a frame.
			realtimeSinceStartup += Step;
			deltaTime = Mathf.Min(Step, maximumDeltaTime) * scale;
			time += deltaTime;
		}

		internal static void ResetClock()
		{
			time = deltaTime = realtimeSinceStartup = 0f;
			scale = 1f;
			maximumDeltaTime = 1f / 3f;
		}
	}
}
