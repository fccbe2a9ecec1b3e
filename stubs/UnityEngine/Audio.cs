// Stands in for the Unity engine: AudioClip and AudioSource. Nothing is heard; a source keeps the state the
// game sets and reads back (clip, volume, loop, isPlaying), and a clip that is not looping stops when its
// length has passed.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}

	public sealed class AudioSource : Behaviour
	{
		float startTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		bool playing;

		public bool isPlaying
		{
			get
			{
				if (playing && !loop && clip != null && Time.time - startTime >= clip.length)
					playing = false;
				return playing;
			}
		}

		public void Play()
		{
			playing = clip != null;
			startTime = Time.time;
		}

		public void Stop() { playing = false; }

		public void Pause() { playing = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}
}
