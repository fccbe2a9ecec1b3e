// Stands in for the Unity engine: ParticleSystem. Nothing is drawn and no particle is simulated; the system keeps
// the state the code sets and reads back (playing, paused, emission, loop, time), and from Time how long the
// particles it emitted live, so IsAlive and isPlaying end when Unity's would. Play starts it; nothing here plays it
// on awake by itself.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
			/// <summary>Degrees around the system's rotation axis.</summary>
			public float rotation { get; set; }
			public float size { get; set; }
		}

		public struct MinMaxCurve
		{
			public float constantMin;
			public float constantMax;

			public MinMaxCurve(float constant)
			{
				constantMin = constant;
				constantMax = constant;
			}
		}

		/// <summary>A view on the system, as in Unity: setting a copy's properties changes the system.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public bool enabled
			{
				get { return system.emissionEnabled; }
				set { system.SetEmissionEnabled(value); }
			}

			public MinMaxCurve rate
			{
				get { return system.emissionRate; }
				set { system.emissionRate = value; }
			}
		}

		Particle[] kept = new Particle[0];
		bool emissionEnabled = true;
		MinMaxCurve emissionRate = new MinMaxCurve(10f);
		bool playing;
		bool paused;
		/// <summary>Time.time at which playback time was 0.</summary>
		float playStart;
		/// <summary>The playback time while paused or stopped.</summary>
		float stoppedTime;
		/// <summary>Until when the particles emitted so far (bursts, and emission that has ended) live.</summary>
		float aliveUntil = float.NegativeInfinity;
		/// <summary>Continuous emission only counts from here on (Clear removes what came before).</summary>
		float emittingSince;

		internal ParticleSystem() { }

		public bool loop { get; set; } = true;
		public bool playOnAwake { get; } = true;
		public float duration { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;

		public EmissionModule emission { get { return new EmissionModule(this); } }

		/// <summary>Playing: started and, when not looping, its duration and last particles not yet over.</summary>
		public bool isPlaying
		{
			get
			{
				if (!playing || paused)
					return false;
				return loop || Time.time < playStart + duration + startLifetime;
			}
		}

		/// <summary>The playback time, from 0 to duration.</summary>
		public float time
		{
			get
			{
				if (!playing || paused)
					return stoppedTime;
				float elapsed = Time.time - playStart;
				return loop ? elapsed % duration : Mathf.Min(elapsed, duration);
			}
			set
			{
				stoppedTime = value;
				playStart = Time.time - value;
			}
		}

		bool Emitting
		{
			get { return isPlaying && emissionEnabled && emissionRate.constantMax > 0f && (loop || Time.time < playStart + duration); }
		}

		bool HasLiveParticles()
		{
			if (Time.time < aliveUntil)
				return true;
			return Emitting && Time.time > emittingSince;
		}

		/// <summary>Particles emitted up to now live on for startLifetime once emission ends.</summary>
		void EndEmission()
		{
			if (Emitting)
				aliveUntil = Mathf.Max(aliveUntil, Time.time + startLifetime);
		}

		void SetEmissionEnabled(bool value)
		{
			if (!value)
				EndEmission();
			else if (!emissionEnabled)
				emittingSince = Time.time;
			emissionEnabled = value;
		}

		IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			if (!withChildren)
				return new[] { this };
			return GetComponentsInChildren<ParticleSystem>(true);
		}

		public void Play(bool withChildren = true)
		{
			foreach (var system in Systems(withChildren))
				system.PlayThis();
		}

		void PlayThis()
		{
			if (playing && paused)
			{
				paused = false;
				playStart = Time.time - stoppedTime;
				return;
			}
			if (isPlaying)
				return;
			playing = true;
			paused = false;
			playStart = Time.time;
			emittingSince = Time.time;
		}

		/// <summary>Emission stops; particles already out live on until their lifetime ends.</summary>
		public void Stop(bool withChildren = true)
		{
			foreach (var system in Systems(withChildren))
			{
				system.EndEmission();
				system.playing = false;
				system.paused = false;
				system.stoppedTime = 0f;
			}
		}

		/// <summary>Removes the particles; a playing system goes on emitting.</summary>
		public void Clear(bool withChildren = true)
		{
			foreach (var system in Systems(withChildren))
			{
				system.aliveUntil = float.NegativeInfinity;
				system.emittingSince = Time.time;
				system.kept = new Particle[0];
			}
		}

		public bool IsAlive(bool withChildren = true)
		{
			foreach (var system in Systems(withChildren))
				if (system.isPlaying || system.HasLiveParticles())
					return true;
			return false;
		}

		/// <summary>Moves playback on by t seconds (from the start when restart is set) and leaves the system paused.</summary>
		public void Simulate(float t, bool withChildren = true, bool restart = true)
		{
			foreach (var system in Systems(withChildren))
			{
				float start = restart ? 0f : system.time;
				if (restart)
					system.aliveUntil = float.NegativeInfinity;
				system.playing = true;
				system.paused = true;
				system.stoppedTime = system.loop ? (start + t) % system.duration : Mathf.Min(start + t, system.duration);
			}
		}

		/// <summary>Particles emitted at once, whether or not the system plays.</summary>
		public void Emit(int count)
		{
			if (count > 0)
				aliveUntil = Mathf.Max(aliveUntil, Time.time + startLifetime);
		}

		/// <summary>The particles last set (none is simulated here), as many as the array holds.</summary>
		public int GetParticles(Particle[] particles)
		{
			int count = Mathf.Min(kept.Length, particles.Length);
			System.Array.Copy(kept, particles, count);
			return count;
		}

		public void SetParticles(Particle[] particles, int size)
		{
			kept = new Particle[size];
			System.Array.Copy(particles, kept, size);
		}
	}
}
