// Engine stand-in: the legacy Animation (clips by name, each with its AnimationState) and Animator
// (triggers kept as set; no state machine runs, so a trigger stays set). State is kept in Lists,
// which Instantiate copies deep.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationState
	{
		public string name;
		public WrapMode wrapMode;
	}

	public sealed class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();

		/// <summary>The state of the named clip; the placeholder scenes carry no clips, so one is made on first use.</summary>
		public AnimationState this[string name]
		{
			get
			{
				foreach (var s in states) if (s.name == name) return s;
				var made = new AnimationState { name = name };
				states.Add(made);
				return made;
			}
		}
	}

	public sealed class Animator : Behaviour
	{
		List<string> triggers = new List<string>();

		public void SetTrigger(string name) { if (!triggers.Contains(name)) triggers.Add(name); }
		/// <summary>As in Unity, also gives the state of a trigger parameter.</summary>
		public bool GetBool(string name) { return triggers.Contains(name); }
	}
}
