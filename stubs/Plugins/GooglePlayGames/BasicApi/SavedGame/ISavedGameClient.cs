// Stands in for the Google Play Games plugin (not in the tree): the saved games API (GooglePlayGames.BasicApi.SavedGame),
// the members the game calls. The platform's SavedGameClient answers them.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void Delete(ISavedGameMetadata metadata);
	}

	public interface ISavedGameMetadata
	{
		string Filename { get; }
	}

	public enum SavedGameRequestStatus
	{
		Success = 1,
		TimeoutError = -1,
		InternalError = -2,
		AuthenticationError = -3,
		BadInputError = -4
	}

	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime = 0,
		UseOriginal = 1,
		UseUnmerged = 2
	}

	/// <summary>The changes a commit makes to a saved game's description and played time; the stand-in's commit
	/// keeps only the data, so the update carries neither.</summary>
	public struct SavedGameMetadataUpdate
	{
		public struct Builder
		{
			public Builder WithUpdatedDescription(string description)
			{
				return this;
			}

			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
			{
				return this;
			}

			public SavedGameMetadataUpdate Build()
			{
				return new SavedGameMetadataUpdate();
			}
		}
	}
}
