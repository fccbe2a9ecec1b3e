using System;
using elbeRo.Audio;
using UnityEngine;

/// <summary>
/// A sound asset: one or more clips, the category whose volume it plays at, how the clip of a play is picked
/// and how a playing instance goes on when its clip ends. AudioManager.Play plays it.
/// </summary>
public class AudioObject : ScriptableObject
{
	[SerializeField]
	private AudioObjectClip[] clips = new AudioObjectClip[0];

	[SerializeField]
	private CategoryType category;

	/// <summary>
	/// The category's name when category is Custom.
	/// </summary>
	[SerializeField]
	private string customCategory;

	[SerializeField]
	private LoopType loopType;

	[SerializeField]
	private PickType pickType;

	/// <summary>
	/// The index picked last; the sequence and not-twice picks go on from it. Not saved with the asset.
	/// </summary>
	[NonSerialized]
	private int lastPicked = -1;

	public AudioObjectClip[] Clips
	{
		get { return clips; }
	}

	/// <summary>
	/// The name of the AudioObjectCategory this plays in: AudioManager.sfxCategoryId, musicCategoryId or the
	/// custom category's name.
	/// </summary>
	public string CategoryId
	{
		get
		{
			switch (category)
			{
				case CategoryType.Music:
					return AudioManager.musicCategoryId;
				case CategoryType.Custom:
					return string.IsNullOrEmpty(customCategory) ? AudioManager.sfxCategoryId : customCategory;
				default:
					return AudioManager.sfxCategoryId;
			}
		}
	}

	public LoopType LoopType
	{
		get { return loopType; }
	}

	internal int ClipCount
	{
		get { return clips != null ? clips.Length : 0; }
	}

	/// <summary>
	/// The index of the clip a new play starts with, by PickType, or -1 without clips.
	/// Disabled: always the first. Sequence: the one after the last picked, round and round.
	/// Random: by the clips' probability. RandomNotTwice: the same, but not the last picked again.
	/// LoopStartingWithFirst: the first on the first play, then the others in order, round and round.
	/// </summary>
	internal int PickClipIndex()
	{
		int count = ClipCount;
		int index;
		if (count == 0)
			index = -1;
		else if (count == 1)
			index = 0;
		else
		{
			switch (pickType)
			{
				case PickType.Sequence:
					index = (lastPicked + 1) % count;
					break;
				case PickType.Random:
					index = PickRandom(-1);
					break;
				case PickType.RandomNotTwice:
					index = PickRandom(lastPicked);
					break;
				case PickType.LoopStartingWithFirst:
					index = lastPicked < 0 ? 0 : 1 + lastPicked % (count - 1);
					break;
				default:
					index = 0;
					break;
			}
		}

		lastPicked = index;
		return index;
	}

	/// <summary>
	/// A clip index weighted by the clips' probability, leaving out exclude; evenly among the others when all
	/// their weights are zero.
	/// </summary>
	internal int PickRandom(int exclude)
	{
		int count = ClipCount;
		if (count == 0)
			return -1;
		if (count == 1)
			return 0;

		float total = 0f;
		for (int i = 0; i < count; i++)
		{
			if (i != exclude && clips[i] != null)
				total += Mathf.Max(0f, clips[i].probability);
		}

		if (total <= 0f)
		{
			int pick = UnityEngine.Random.Range(0, exclude >= 0 && exclude < count ? count - 1 : count);
			return exclude >= 0 && pick >= exclude ? pick + 1 : pick;
		}

		float value = UnityEngine.Random.value * total;
		int last = -1;
		for (int i = 0; i < count; i++)
		{
			if (i == exclude || clips[i] == null || clips[i].probability <= 0f)
				continue;
			last = i;
			value -= clips[i].probability;
			if (value < 0f)
				return i;
		}

		return last;
	}
}
