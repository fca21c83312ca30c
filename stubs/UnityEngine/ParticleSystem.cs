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
			public Vector3 velocity;
			public float size;
			public float rotation;
			public float angularVelocity;
			public float lifetime;
			public float startLifetime;
			public Color32 color;
			public float randomValue;
		}

		struct Live { public Particle p; public float birth, posTime; }

		// Settings (kept as set).
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float startDelay;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public float startRotation;
		public Color startColor = Color.white;
		public float gravityModifier;
		public float emissionRate = 10f;
		public int maxParticles = 1000;
		public ParticleSystemSimulationSpace simulationSpace = ParticleSystemSimulationSpace.Local;

		// State, on the system's own clock (0 when made; runs with Time.time except while paused).
		List<Live> particles = new List<Live>();
		bool m_EnableEmission = true;
		bool awakePending, playing, paused;
		float clockBase, clockRef, emitStart, nextEmit;

		public ParticleSystem() { Restart(); }

		// A new system (or a copy made by Instantiate) plays from the moment it was made if playOnAwake
		// is still set when it is first used.
		void Restart()
		{
			particles = new List<Live>();
			awakePending = true;
			playing = paused = false;
			clockBase = 0f;
			clockRef = Time.time;
		}

		internal override void AfterClone() { Restart(); }

		float Clock()
		{
			if (Time.time < clockRef) clockRef = Time.time;
			return paused ? clockBase : clockBase + (Time.time - clockRef);
		}

		void StartEmitting(float at)
		{
			emitStart = at + startDelay;
			nextEmit = emitStart;
			playing = true;
		}

		/// <summary>Brings the system up to the present: continuous emission, dead particles, end of duration.</summary>
		void Sync()
		{
			if (awakePending) { awakePending = false; if (playOnAwake) StartEmitting(0f); }
			float now = Clock();
			if (playing)
			{
				float end = loop ? now : Mathf.Min(now, emitStart + duration);
				if (m_EnableEmission && emissionRate > 0f)
				{
					float step = 1f / emissionRate;
					// Particles born before now - startLifetime would already be dead: skip them.
					if (nextEmit < now - startLifetime) nextEmit += Mathf.Floor((now - startLifetime - nextEmit) / step) * step;
					while (nextEmit <= end && particles.Count < maxParticles) { Add(nextEmit); nextEmit += step; }
					if (nextEmit <= end) nextEmit = end;
				}
				else if (nextEmit < end) nextEmit = end;
				if (!loop && now >= emitStart + duration) playing = false;
			}
			particles.RemoveAll(l => now - l.birth >= l.p.startLifetime);
		}

		void Add(float birth)
		{
			var p = new Particle
			{
				size = startSize, rotation = startRotation, startLifetime = startLifetime, lifetime = startLifetime,
				color = startColor, velocity = Vector3.zero, position = Vector3.zero
			};
			particles.Add(new Live { p = p, birth = birth, posTime = birth });
		}

		public bool isPlaying { get { Sync(); return playing && !paused; } }
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { Sync(); return !playing && !paused; } }
		public float time { get { Sync(); return playing ? Mathf.Max(0f, Clock() - emitStart) : 0f; } }
		public int particleCount { get { Sync(); return particles.Count; } }

		public bool enableEmission
		{
			get { return m_EnableEmission; }
			set
			{
				Sync();
				if (value && !m_EnableEmission) nextEmit = Mathf.Max(nextEmit, Clock());
				m_EnableEmission = value;
			}
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			Sync();
			if (paused) { clockRef = Time.time; paused = false; }
			else if (!playing) StartEmitting(Clock());
			if (withChildren) foreach (var c in ChildSystems()) c.Play(false);
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			Sync();
			if (paused) { clockRef = Time.time; paused = false; }
			playing = false;
			if (withChildren) foreach (var c in ChildSystems()) c.Stop(false);
		}
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			Sync();
			if (!paused) { clockBase = Clock(); paused = true; }
			if (withChildren) foreach (var c in ChildSystems()) c.Pause(false);
		}
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren)
		{
			particles.Clear();
			if (withChildren) foreach (var c in ChildSystems()) c.Clear(false);
		}
		public bool IsAlive() { return IsAlive(true); }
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
			float now = Clock();
			for (int i = 0; i < count && particles.Count < maxParticles; i++) Add(now);
		}

		public int GetParticles(Particle[] result)
		{
			Sync();
			float now = Clock();
			int n = Mathf.Min(result.Length, particles.Count);
			for (int i = 0; i < n; i++)
			{
				Particle p = particles[i].p;
				p.position += p.velocity * (now - particles[i].posTime);
				p.lifetime = p.startLifetime - (now - particles[i].birth);
				result[i] = p;
			}
			return n;
		}

		public void SetParticles(Particle[] source, int size)
		{
			Sync();
			float now = Clock();
			particles.Clear();
			for (int i = 0; i < size && i < source.Length; i++)
			{
				Particle p = source[i];
				if (p.lifetime <= 0f) continue;
				particles.Add(new Live { p = p, birth = now - (p.startLifetime - p.lifetime), posTime = now });
			}
		}

		List<ParticleSystem> ChildSystems()
		{
			var list = new List<ParticleSystem>();
			foreach (var ps in gameObject.GetComponentsInChildren<ParticleSystem>(true)) if (ps != this) list.Add(ps);
			return list;
		}
	}

	public enum ParticleSystemSimulationSpace { Local = 0, World = 1 }
	public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4 }

	public sealed class ParticleSystemRenderer : Renderer
	{
		public Mesh mesh;
		public ParticleSystemRenderMode renderMode;
	}

	// Unity 4 legacy particles.
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public bool enabled = true;
	}
}
