// Stands in for the Google Play Games plugin (not in the tree): the saved games service behind
// PlayGamesPlatform.SavedGame. No cloud is here: a saved game is a file of the persistent data folder
// (PlayGamesSavedGames/<name>), and every call fails with AuthenticationError while the player is not signed in.
using System;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
	class SavedGameClient : ISavedGameClient
	{
		readonly PlayGamesPlatform platform;
		readonly bool enabled;

		internal SavedGameClient(PlayGamesPlatform platform, bool enabled)
		{
			this.platform = platform;
			this.enabled = enabled;
		}

		class Metadata : ISavedGameMetadata
		{
			public string Filename { get; set; }
		}

		SavedGameRequestStatus Status
		{
			get
			{
				if (!enabled)
					return SavedGameRequestStatus.InternalError;
				return platform.IsAuthenticated ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError;
			}
		}

		static string PathOf(ISavedGameMetadata metadata)
		{
			var folder = Path.Combine(Application.persistentDataPath, "PlayGamesSavedGames");
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, metadata.Filename);
		}

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			var status = Status;
			callback(status, status == SavedGameRequestStatus.Success ? new Metadata { Filename = filename } : null);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			var status = Status;
			if (status != SavedGameRequestStatus.Success)
				completedCallback(status, null);
			else
				completedCallback(status, File.Exists(PathOf(metadata)) ? File.ReadAllBytes(PathOf(metadata)) : new byte[0]);
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			var status = Status;
			if (status == SavedGameRequestStatus.Success)
				File.WriteAllBytes(PathOf(metadata), updatedBinaryData);
			callback(status, status == SavedGameRequestStatus.Success ? metadata : null);
		}

		public void Delete(ISavedGameMetadata metadata)
		{
			if (Status == SavedGameRequestStatus.Success)
				File.Delete(PathOf(metadata));
		}
	}
}
