// Stands in for the Unity engine: the legacy Animation component, its clips and their states. Nothing is animated;
// a played clip's state keeps its time from when it was played, and it plays until its length has passed
// (for ever when it loops).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; }
	}

	public sealed class AnimationState
	{
		float startTime;

		internal AnimationState(AnimationClip clip)
		{
			this.clip = clip;
		}

		public AnimationClip clip { get; private set; }
		public bool enabled { get; set; }
		public float length { get { return clip.length; } }

		/// <summary>Seconds since it was played (0 when stopped).</summary>
		public float time
		{
			get { return enabled ? Time.time - startTime : 0f; }
			set { startTime = Time.time - value; }
		}

		internal bool playing
		{
			get { return enabled && (clip.wrapMode == WrapMode.Loop || clip.wrapMode == WrapMode.PingPong || time < length); }
		}
	}

	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The default clip, which Play() plays.</summary>
		public AnimationClip clip { get; set; }

		public bool isPlaying
		{
			get
			{
				foreach (var state in states.Values)
					if (state.playing)
						return true;
				return false;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return states.TryGetValue(name, out state) ? state : null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState(clip);
		}

		public bool Play()
		{
			if (clip == null)
				return false;
			if (this[clip.name] == null)
				AddClip(clip, clip.name);
			return Play(clip.name);
		}

		/// <summary>Plays the named clip from its start and stops the others.</summary>
		public bool Play(string animation)
		{
			var state = this[animation];
			if (state == null || !isActiveAndEnabled)
				return false;
			Stop();
			state.enabled = true;
			state.time = 0f;
			return true;
		}

		public void Stop()
		{
			foreach (var state in states.Values)
				state.enabled = false;
		}
	}
}
