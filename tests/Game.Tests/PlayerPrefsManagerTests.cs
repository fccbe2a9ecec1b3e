/*
 * Checks that PlayerPrefsManager stores bools, floats, objects and keyed ints through PlayerPrefs
 * and sends one PlayerPrefsEvent per set. After FrameLoop.Reset, only values committed by Save can
 * be read back. A record that is missing or cannot be read returns the caller's default object.
 */
using System.Collections.Generic;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using UnityEngine;
using Xunit;

public class PlayerPrefsManagerTests : SceneTest
{
	[Fact]
	public void SavedPrefsAndRecordsAreThereAfterARestart()
	{
		var changed = new List<string>();
		// Keys are collected in the order their events arrive, so the assertion below checks both
		// that each setter sends exactly one event and the order they come in, including the set
		// made after Save.
		EventSystem.EventDelegate<PlayerPrefsEvent> onChanged = e => changed.Add(e.Key);
		Singleton<EventSystem>.Instance.AddListener(onChanged);
		PlayerPrefsManager.SetBool("Review.Done", true);
		PlayerPrefsManager.SetFloat("AudioCategoryVolumeMusic", 0.25f);
		PlayerPrefsManager.SetObject("Upgrade", new UpgradeStateRecord(42, true));
		PlayerPrefsManager.SetInt("ShowFPS", 1, "secret");
		PlayerPrefsManager.Save();
		PlayerPrefsManager.SetBool("Unsaved", true);
		Singleton<EventSystem>.Instance.RemoveListener(onChanged);
		Assert.Equal(new[] { "Review.Done", "AudioCategoryVolumeMusic", "Upgrade", "ShowFPS", "Unsaved" }, changed);

		// Reset acts as a restart: Unsaved was set after Save, so it reads back false.
		FrameLoop.Reset();

		Assert.True(PlayerPrefsManager.GetBool("Review.Done"));
		Assert.False(PlayerPrefsManager.GetBool("Unsaved"));
		Assert.Equal(0.25f, PlayerPrefsManager.GetFloat("AudioCategoryVolumeMusic", 1f));
		var record = PlayerPrefsManager.GetObject<UpgradeStateRecord>("Upgrade", null);
		Assert.Equal(42, record.UniqueHash);
		Assert.True(record.Unlocked);
		// The third argument keys the stored value. The same key reads back 1, another key gives
		// the default 0, and the raw PlayerPrefs string is not a plain "1".
		Assert.Equal(1, PlayerPrefsManager.GetInt("ShowFPS", 0, "secret"));
		Assert.Equal(0, PlayerPrefsManager.GetInt("ShowFPS", 0, "wrong"));
		Assert.NotEqual("1", PlayerPrefs.GetString("ShowFPS"));
	}

	[Fact]
	public void MissingOrUnreadableRecordsGiveTheDefault()
	{
		var fallback = new UpgradeStateRecord(1, false);
		Assert.Same(fallback, PlayerPrefsManager.GetObject("PlayerRecord", fallback));
		PlayerPrefs.SetString("PlayerRecord", "not a record");
		Assert.Same(fallback, PlayerPrefsManager.GetObject("PlayerRecord", fallback));
	}
}
