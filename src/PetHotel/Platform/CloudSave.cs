/*
 * Stores player records in one Google Play Games saved-game file and keeps a keyed in-memory cache
 * of them. Every cloud call opens the file first and works inside that asynchronous callback.
 * Loads fill the cache only when they succeed. Saves update the cache at once and write to the
 * cloud afterwards.
 */
using System;
using System.Collections.Generic;
using PetHotel.GameLogic.Player;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace PetHotel.Platform
{
	public static class CloudSave
	{
		// Cache game state
		static Dictionary<string, object> cachedPlayerPrefs = new Dictionary<string, object>();
		/// <summary>
		/// Every key shares this single file, so the key only selects a cache slot, and each save
		/// replaces the whole file's contents with one record.
		/// </summary>
		static string saveGameName = "PetHotel.sav";

		/// <summary>
		/// Runs once, before any member is first used, so the Play Games instance has saved games
		/// enabled before any file is opened.
		/// </summary>
		static CloudSave()
		{
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.EnableSavedGames()
				.Build();

			PlayGamesPlatform.InitializeInstance(config);
		}

		public static void DeleteAll()
		{
			OpenSavedGame(saveGameName, (openStatus, openGame) => 
			{
				if (openStatus == SavedGameRequestStatus.Success)
				{
					var savedGameClient = PlayGamesPlatform.Instance.SavedGame;
					savedGameClient.Delete(openGame);
				}
			});

			// The cache is cleared at once, before the asynchronous delete finishes, and the cloud
			// file is deleted only if opening it succeeds.
			cachedPlayerPrefs.Clear();
		}

		public static PlayerRecord GetPlayerRecord(string key)
		{
			if (cachedPlayerPrefs.ContainsKey(key))
				return (PlayerRecord)cachedPlayerPrefs[key];
			else
				return null;
		}

		static void OpenSavedGame(string filename, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
			// When copies conflict, the one with the longest played time wins, so the
			// TotalPlaytime written on save decides which record survives.
			savedGameClient.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, callback);
		}

		public static void LoadPlayerRecord(string key)
		{
			OpenSavedGame(saveGameName, (openStatus, openGame) => 
			{
				if (openStatus == SavedGameRequestStatus.Success)
				{
					var savedGameClient = PlayGamesPlatform.Instance.SavedGame;

					// The cache entry appears only after this callback succeeds, so
					// GetPlayerRecord keeps returning null until then.
					savedGameClient.ReadBinaryData(openGame, (readStatus, data) =>
					{
						if (readStatus == SavedGameRequestStatus.Success)
						{
							// Stored under the key that was passed in.
							cachedPlayerPrefs[key] = PlayerRecord.FromByteArray(data);
							Debug.Log("GPGS: Cloud Load: Success: " + openGame.Filename);
						}
						else 
						{
							Debug.LogError("GPGS: Cloud Load: failed: " + openGame.Filename);
						}
					});
				}
			});
		}

		public static void SavePlayerRecord(string key, PlayerRecord value)
		{
			// The cache is written before the cloud commit, so reads see the new value even if the
			// commit later fails.
			cachedPlayerPrefs[key] = value;

			ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

			OpenSavedGame(saveGameName, (openStatus, openGame) => 
			{
				if (openStatus == SavedGameRequestStatus.Success)
				{
					SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

					builder = builder.WithUpdatedPlayedTime(value.TotalPlaytime);
					builder = builder.WithUpdatedDescription("Saved game at " + DateTime.Now);

					SavedGameMetadataUpdate metadata = builder.Build();

					savedGameClient.CommitUpdate(openGame, metadata, value.ToByteArray(), (status, savedGame) => 
					{
						if (status == SavedGameRequestStatus.Success)
						{
							Debug.Log("GPGS: CloudSave: Success: " + savedGame.Filename);
						}
						else 
						{
							Debug.LogError("GPGS: Cloud Save: failed: " + savedGame.Filename);
						}
					});
				}
			});
		}

		public static void SetPlayerRecord(string key, PlayerRecord value, Func<PlayerRecord, PlayerRecord, PlayerRecord> compareFunc)
		{
			PlayerRecord loaded = GetPlayerRecord(key);

			// compareFunc receives (new, cached), and its result is what gets saved. If it keeps
			// the higher TotalPlaytime, a cached 500 beats a new 300, and 500 is written back.
			if (compareFunc != null && loaded != null)
				value = compareFunc(value, loaded);

			SavePlayerRecord(key, value);
		}
	}
}
