using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays AudioObjects, each on an object of its own, at the volume of its category. Keeps the categories:
/// their volume and mute state are saved in the prefs (see AudioObjectCategory), their ducking is not. One
/// piece of music plays at a time; a new one is crossfaded in. Made on first use when the scene holds none.
/// </summary>
public class AudioManager : AutoCreatedMonoBehaviourSingleton<AudioManager>
{
	public const string sfxCategoryId = "Sfx";
	public const string musicCategoryId = "Music";

	/// <summary>
	/// The categories with their base volume; an AudioObject listed in one plays in it, any other in the
	/// category its CategoryId names, made here when missing.
	/// </summary>
	[SerializeField]
	private List<AudioObjectCategory> categories = new List<AudioObjectCategory>();

	/// <summary>
	/// Seconds over which CrossFadeMusic fades the old music out and the new in.
	/// </summary>
	[SerializeField]
	private float musicCrossFadeDuration = 1f;

	private AudioObjectComponent currentMusic;

	#region Static

	/// <summary>
	/// Plays the AudioObject, at the parent's position and following it when one is given. Returns the
	/// playing instance, or null when there is nothing to play.
	/// </summary>
	public static AudioObjectComponent Play(AudioObject audioObject, Transform parent = null)
	{
		if (!audioObject)
			return null;

		var manager = Instance;
		return manager ? manager.PlayAudio(audioObject, parent, -1f) : null;
	}

	/// <summary>
	/// Fades the music playing out and the given one in; null only fades out. Music already playing is kept.
	/// Returns the instance of the new music.
	/// </summary>
	public static AudioObjectComponent CrossFadeMusic(AudioObject music)
	{
		var manager = Instance;
		return manager ? manager.CrossFade(music) : null;
	}

	/// <summary>
	/// The saved volume (0 to 1) of the category.
	/// </summary>
	public static float GetVolume(string categoryId)
	{
		var manager = Instance;
		return manager ? manager.GetCategory(categoryId).Volume : 1f;
	}

	/// <summary>
	/// Sets and saves the volume (0 to 1) of the category; sounds playing in it follow at once.
	/// </summary>
	public static void SetVolume(string categoryId, float volume)
	{
		var manager = Instance;
		if (manager)
			manager.GetCategory(categoryId).Volume = Mathf.Clamp01(volume);
	}

	#endregion

	/// <summary>
	/// Scales the category's volume by volume (0 to 1) until the next call, for example to silence the game
	/// while an ad plays; not saved.
	/// </summary>
	public void DuckCategory(string categoryId, float volume)
	{
		GetCategory(categoryId).DuckingVolume = Mathf.Clamp01(volume);
	}

	/// <summary>
	/// The category of that name, made and kept when there is none.
	/// </summary>
	internal AudioObjectCategory GetCategory(string categoryId)
	{
		if (string.IsNullOrEmpty(categoryId))
			categoryId = sfxCategoryId;

		for (int i = 0; i < categories.Count; i++)
		{
			if (categories[i] != null && categories[i].Name == categoryId)
				return categories[i];
		}

		var category = new AudioObjectCategory(categoryId);
		categories.Add(category);
		return category;
	}

	/// <summary>
	/// The category that lists the AudioObject, else the one its CategoryId names.
	/// </summary>
	internal AudioObjectCategory GetCategory(AudioObject audioObject)
	{
		for (int i = 0; i < categories.Count; i++)
		{
			var audioObjects = categories[i] != null ? categories[i].AudioObjects : null;
			if (audioObjects != null && System.Array.IndexOf(audioObjects, audioObject) >= 0)
				return categories[i];
		}

		return GetCategory(audioObject.CategoryId);
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		if (categories == null)
			categories = new List<AudioObjectCategory>();
	}

	private AudioObjectComponent PlayAudio(AudioObject audioObject, Transform parent, float fadeIn)
	{
		if (audioObject.ClipCount == 0)
		{
			Debug.LogWarning("AudioObject " + audioObject.name + " has no clips.");
			return null;
		}

		var go = new GameObject(audioObject.name);
		go.transform.SetParent(parent ? parent : cachedTransform, false);

		var instance = go.AddComponent<AudioObjectComponent>();
		instance.Initialize(audioObject, GetCategory(audioObject), fadeIn);
		return instance;
	}

	private AudioObjectComponent CrossFade(AudioObject music)
	{
		if (currentMusic && !currentMusic.IsStopping && currentMusic.CurrentAudioObject == music)
			return currentMusic;

		if (currentMusic)
			currentMusic.FadeOut(musicCrossFadeDuration);

		currentMusic = music ? PlayAudio(music, null, musicCrossFadeDuration) : null;
		return currentMusic;
	}
}
