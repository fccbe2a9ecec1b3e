// Stands in for the Unity engine: AudioClip and AudioSource. Nothing is heard; a source keeps the state the
// game sets and reads back (clip, volume, pitch, pan, loop, mute, time, isPlaying). Playback runs on unscaled
// time, as Unity's audio ignores Time.timeScale, at the speed of the pitch; a clip that is not looping stops
// when its length has passed, a looping one wraps round. Pause keeps the position for UnPause.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }

		/// <summary>A clip of lengthSamples samples at frequency Hz, so lengthSamples / frequency seconds long.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		float position;
		float anchorTime;
		float pitchValue = 1f;
		bool playing;
		bool paused;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float panStereo { get; set; }

		public float pitch
		{
			get { return pitchValue; }
			set
			{
				Rebase();
				pitchValue = value;
			}
		}

		/// <summary>The position in the clip, in seconds.</summary>
		public float time
		{
			get
			{
				Rebase();
				return position;
			}
		}

		public bool isPlaying
		{
			get
			{
				Rebase();
				return playing;
			}
		}

		public void Play()
		{
			playing = clip != null;
			paused = false;
			position = 0f;
			anchorTime = Time.unscaledTime;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			position = 0f;
		}

		public void Pause()
		{
			Rebase();
			if (!playing)
				return;
			playing = false;
			paused = true;
		}

		public void UnPause()
		{
			if (!paused)
				return;
			paused = false;
			playing = clip != null;
			anchorTime = Time.unscaledTime;
		}

		/// <summary>Moves the position on by the time passed since it was last taken; ends or wraps at the clip's end.</summary>
		void Rebase()
		{
			float now = Time.unscaledTime;
			if (playing)
			{
				position += (now - anchorTime) * Mathf.Abs(pitchValue);
				float length = clip != null ? clip.length : 0f;
				if (clip == null)
				{
					playing = false;
					position = 0f;
				}
				else if (position >= length)
				{
					if (loop && length > 0f)
						position %= length;
					else if (!loop)
					{
						playing = false;
						position = 0f;
					}
				}
			}
			anchorTime = now;
		}
	}
}
