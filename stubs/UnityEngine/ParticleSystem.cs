// Engine stand-in: particles - UnityEngine.ParticleSystem (Shuriken), its renderer, and the legacy
// ParticleEmitter. Nothing is drawn; the system's state is worked out lazily from Time.time when it is
// asked (no per-frame tick): particles have a birth time and a lifetime, continuous emission at
// emissionRate is caught up on each query, and a non-looping system stops playing after its duration.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public float size;
			public float lifetime;
			public float startLifetime;
		}

		struct Live { public Particle p; public float birth; }

		// Settings (kept as set).
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float startLifetime = 5f;
		public float startSize = 1f;
		public Color startColor = Color.white;
		public float emissionRate = 10f;
		public int maxParticles = 1000;
		public bool enableEmission = true;

		List<Live> particles = new List<Live>();
		bool awakePending = true, playing;
		float created = Time.time, playStart, nextEmit;

		// A copy made by Instantiate starts fresh, playing from the moment it was made if playOnAwake.
		internal override void AfterClone()
		{
			particles = new List<Live>();
			awakePending = true;
			playing = false;
			created = Time.time;
		}

		void Begin(float at)
		{
			playStart = nextEmit = at;
			playing = true;
		}

		/// <summary>Brings the system up to the present: continuous emission, dead particles, end of duration.</summary>
		void Sync()
		{
			float now = Time.time;
			if (awakePending) { awakePending = false; if (playOnAwake) Begin(created); }
			if (playing)
			{
				float end = loop ? now : Mathf.Min(now, playStart + duration);
				if (enableEmission && emissionRate > 0f)
				{
					float step = 1f / emissionRate;
					// Particles born before now - startLifetime would already be dead: skip them.
					if (nextEmit < now - startLifetime) nextEmit += Mathf.Floor((now - startLifetime - nextEmit) / step) * step;
					while (nextEmit <= end && particles.Count < maxParticles) { Add(nextEmit); nextEmit += step; }
				}
				if (nextEmit < end) nextEmit = end;
				if (!loop && now >= playStart + duration) playing = false;
			}
			particles.RemoveAll(l => now - l.birth >= l.p.startLifetime);
		}

		void Add(float birth)
		{
			var p = new Particle { size = startSize, startLifetime = startLifetime, lifetime = startLifetime };
			particles.Add(new Live { p = p, birth = birth });
		}

		/// <summary>Plays this system and its children, as Unity does.</summary>
		public void Play()
		{
			Sync();
			if (!playing) Begin(Time.time);
			foreach (var c in ChildSystems()) { c.Sync(); if (!c.playing) c.Begin(Time.time); }
		}

		public bool IsAlive(bool withChildren)
		{
			Sync();
			if (playing || particles.Count > 0) return true;
			if (withChildren) foreach (var c in ChildSystems()) if (c.IsAlive(false)) return true;
			return false;
		}

		public void Emit(int count)
		{
			Sync();
			for (int i = 0; i < count && particles.Count < maxParticles; i++) Add(Time.time);
		}

		public int GetParticles(Particle[] result)
		{
			Sync();
			int n = System.Math.Min(result.Length, particles.Count);
			for (int i = 0; i < n; i++)
			{
				Particle p = particles[i].p;
				p.lifetime = p.startLifetime - (Time.time - particles[i].birth);
				result[i] = p;
			}
			return n;
		}

		public void SetParticles(Particle[] source, int size)
		{
			Sync();
			particles.Clear();
			for (int i = 0; i < size && i < source.Length; i++)
			{
				Particle p = source[i];
				if (p.lifetime <= 0f) continue;
				particles.Add(new Live { p = p, birth = Time.time - (p.startLifetime - p.lifetime) });
			}
		}

		List<ParticleSystem> ChildSystems()
		{
			var list = new List<ParticleSystem>();
			foreach (var ps in gameObject.GetComponentsInChildren<ParticleSystem>(true)) if (ps != this) list.Add(ps);
			return list;
		}
	}

	public sealed class ParticleSystemRenderer : Renderer
	{
		public Mesh mesh;
	}

	// Unity 4 legacy particles.
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
