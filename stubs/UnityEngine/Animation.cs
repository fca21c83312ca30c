// Engine stand-in: the legacy Animation (clips by name, each with its AnimationState) and Animator
// (parameters and triggers kept as set; no state machine runs, so a trigger stays set until reset).
// State is kept in Lists, which Instantiate copies deep.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationState
	{
		public string name;
		public WrapMode wrapMode;
		public float speed = 1f;
		public float time;
		public bool enabled;
	}

	public sealed class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		List<AnimationState> states = new List<AnimationState>();

		AnimationState Find(string name) { foreach (var s in states) if (s.name == name) return s; return null; }

		/// <summary>The state of the named clip; the placeholder scenes carry no clips, so one is made on first use.</summary>
		public AnimationState this[string name]
		{
			get
			{
				var s = Find(name);
				if (s == null) states.Add(s = new AnimationState { name = name, wrapMode = wrapMode });
				return s;
			}
		}
		public bool isPlaying { get { foreach (var s in states) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { var s = Find(name); return s != null && s.enabled; }
		public bool Play(string name) { Stop(); var s = this[name]; s.enabled = true; s.time = 0f; return true; }
		public void Stop() { foreach (var s in states) s.enabled = false; }
	}

	public sealed class Animator : Behaviour
	{
		struct Param { public string name; public float value; }
		List<Param> parameters = new List<Param>();
		public float speed = 1f;

		void Set(string name, float value)
		{
			for (int i = 0; i < parameters.Count; i++)
				if (parameters[i].name == name) { parameters[i] = new Param { name = name, value = value }; return; }
			parameters.Add(new Param { name = name, value = value });
		}
		float Get(string name) { foreach (var p in parameters) if (p.name == name) return p.value; return 0f; }

		public void SetTrigger(string name) { Set(name, 1f); }
		public void ResetTrigger(string name) { Set(name, 0f); }
		public void SetBool(string name, bool value) { Set(name, value ? 1f : 0f); }
		/// <summary>As in Unity, also gives the state of a trigger parameter.</summary>
		public bool GetBool(string name) { return Get(name) != 0f; }
		public void SetFloat(string name, float value) { Set(name, value); }
		public float GetFloat(string name) { return Get(name); }
	}
}
