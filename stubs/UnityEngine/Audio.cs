// Engine stand-in: audio - clips are blank placeholders of a set length; sources keep what is set and
// play for the clip's length (or forever when looping) on the fixed clock; nothing is heard.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; } = 1f;
		public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	public sealed class AudioListener : Behaviour
	{
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		bool playing, paused;
		float playedUntil, elapsed;

		public bool isPlaying
		{
			get
			{
				if (!playing || paused) return false;
				if (loop) return true;
				return clip != null && elapsed + (Time.realtimeSinceStartup - playedUntil) < clip.length;
			}
		}

		public void Play() { if (!paused) elapsed = 0f; playing = true; paused = false; playedUntil = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; paused = false; elapsed = 0f; }
		public void Pause()
		{
			if (!playing || paused) return;
			elapsed += Time.realtimeSinceStartup - playedUntil;
			paused = true;
		}
	}
}
