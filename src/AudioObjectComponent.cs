using elbeRo.Audio;
using UnityEngine;

/// <summary>
/// A playing AudioObject. It drives the AudioSource on its own object through the clips that the asset's
/// LoopType asks for, with the clips' delay, pitch, pan and fades, at the volume of its category (updated each
/// frame, so volume, ducking and mute changes are heard at once). When the last clip ends or it is stopped, it
/// destroys its object. AudioManager.Play makes it.
/// </summary>
public class AudioObjectComponent : CachedMonoBehaviour
{
	private AudioSource source;
	private AudioObjectCategory category;
	private AudioObjectClip clip;
	private int clipIndex = -1;

	/// <summary>
	/// The clip's volume with its random part, picked when the clip starts.
	/// </summary>
	private float clipVolume = 1f;

	/// <summary>
	/// Seconds left before the clip starts.
	/// </summary>
	private float delay;

	private float fadeInDuration;
	private float fadeInElapsed;

	private bool stopping;
	private float stopDuration;
	private float stopElapsed;

	private bool paused;
	private bool finished;

	/// <summary>
	/// The asset this plays.
	/// </summary>
	public AudioObject CurrentAudioObject { get; private set; }

	/// <summary>
	/// Whether it is fading out to its end after Stop.
	/// </summary>
	internal bool IsStopping
	{
		get { return stopping || finished; }
	}

	/// <summary>
	/// Starts the asset's first clip; a fadeIn of 0 or more replaces the clip's own fade-in.
	/// </summary>
	internal void Initialize(AudioObject audioObject, AudioObjectCategory category, float fadeIn)
	{
		CurrentAudioObject = audioObject;
		this.category = category;

		source = GetComponent<AudioSource>();
		if (!source)
			source = cachedGameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;

		StartClip(audioObject.PickClipIndex(), fadeIn);
	}

	/// <summary>
	/// Stops playing, fading out over the clip's fadeOut when it has one.
	/// </summary>
	public void Stop()
	{
		FadeOut(clip != null ? clip.fadeOut : 0f);
	}

	/// <summary>
	/// Stops playing after fading out over duration seconds; at once when duration is 0 or it is paused or not
	/// started yet. A fade-out already under way that ends sooner is kept.
	/// </summary>
	internal void FadeOut(float duration)
	{
		if (finished)
			return;

		if (duration <= 0f || paused || delay > 0f)
		{
			Finish();
			return;
		}

		if (stopping && stopDuration - stopElapsed <= duration)
			return;

		// The new fade starts from the volume the running one has reached.
		float reached = stopping && stopDuration > 0f ? Mathf.Clamp01(1f - stopElapsed / stopDuration) : 1f;
		stopping = true;
		stopDuration = duration / Mathf.Max(reached, 0.0001f);
		stopElapsed = stopDuration - duration;
	}

	/// <summary>
	/// Holds the sound (or the delay before it) where it is until Continue.
	/// </summary>
	public void Pause()
	{
		if (finished || paused)
			return;

		paused = true;
		if (delay <= 0f && source)
			source.Pause();
	}

	/// <summary>
	/// Goes on from where Pause held it.
	/// </summary>
	public void Continue()
	{
		if (finished || !paused)
			return;

		paused = false;
		if (delay <= 0f && source)
			source.UnPause();
	}

	private void Update()
	{
		if (finished || paused || !source)
			return;

		float deltaTime = Time.unscaledDeltaTime;

		if (delay > 0f)
		{
			delay -= deltaTime;
			if (delay > 0f)
				return;

			delay = 0f;
			source.Play();
		}
		else if (!source.isPlaying)
		{
			NextClip();
			if (finished)
				return;
		}
		else
		{
			fadeInElapsed += deltaTime;
		}

		if (stopping)
		{
			stopElapsed += deltaTime;
			if (stopElapsed >= stopDuration)
			{
				Finish();
				return;
			}
		}

		ApplyVolume();
	}

	private void OnDestroy()
	{
		finished = true;
	}

	/// <summary>
	/// Goes on after a clip ended, as the asset's LoopType says: the next clip, or the end.
	/// </summary>
	private void NextClip()
	{
		int count = CurrentAudioObject ? CurrentAudioObject.ClipCount : 0;
		int next = -1;

		if (!stopping && count > 0)
		{
			switch (CurrentAudioObject.LoopType)
			{
				case LoopType.Sequence:
					next = (clipIndex + 1) % count;
					break;
				case LoopType.SequenceLoopLast:
				case LoopType.SequenceOnce:
					next = clipIndex + 1 < count ? clipIndex + 1 : -1;
					break;
				case LoopType.SequenceRandomOrder:
					next = CurrentAudioObject.PickRandom(clipIndex);
					break;
			}
		}

		if (next < 0)
			Finish();
		else
			StartClip(next, -1f);
	}

	private void StartClip(int index, float fadeIn)
	{
		clipIndex = index;
		clip = index >= 0 ? CurrentAudioObject.Clips[index] : null;
		if (clip == null)
		{
			Finish();
			return;
		}

		LoopType loopType = CurrentAudioObject.LoopType;
		source.clip = clip.clip;
		source.loop = loopType == LoopType.Clip
			|| (loopType == LoopType.SequenceLoopLast && index == CurrentAudioObject.ClipCount - 1);
		source.pitch = clip.pitch + clip.randomPitch.RandomRange();
		source.panStereo = clip.pan;

		clipVolume = clip.volume;
		if (clip.randomVolume.max > 0f)
			clipVolume *= clip.randomVolume.RandomRange();

		fadeInDuration = fadeIn >= 0f ? fadeIn : clip.fadeIn;
		fadeInElapsed = 0f;

		delay = clip.delay + clip.randomDelay.RandomRange();
		if (delay <= 0f)
		{
			delay = 0f;
			source.Play();
		}

		ApplyVolume();
	}

	/// <summary>
	/// The category's final volume times the clip's volume times the fades; muted while the category is.
	/// </summary>
	private void ApplyVolume()
	{
		float fade = 1f;

		if (fadeInDuration > 0f)
			fade *= Mathf.Clamp01(fadeInElapsed / fadeInDuration);

		if (clip.fadeOut > 0f && !source.loop && source.clip != null && source.isPlaying)
		{
			float left = (source.clip.length - source.time) / Mathf.Max(Mathf.Abs(source.pitch), 0.0001f);
			fade *= Mathf.Clamp01(left / clip.fadeOut);
		}

		if (stopping)
			fade *= stopDuration > 0f ? Mathf.Clamp01(1f - stopElapsed / stopDuration) : 0f;

		source.volume = (category != null ? category.FinalVolume : 1f) * clipVolume * fade;
		source.mute = category != null && category.IsMuted;
	}

	private void Finish()
	{
		if (finished)
			return;

		finished = true;
		if (source)
			source.Stop();
		Destroy(cachedGameObject);
	}
}
