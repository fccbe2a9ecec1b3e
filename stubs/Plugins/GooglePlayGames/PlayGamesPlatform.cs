// Stands in for the Google Play Games plugin (not in the tree): PlayGamesPlatform, Google Play Games as Unity's social
// platform. No Play Games account is here: signing in fails unless the stand-in's setting SignInSucceeds says
// otherwise. While signed in, reported achievements are kept for the run and saved games are files in the persistent
// data folder (SavedGameClient).
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		/// <summary>The stand-in's setting: whether the player's sign-in goes through; PLAY_GAMES_SIGN_IN=1 at the start.</summary>
		public static bool SignInSucceeds = Environment.GetEnvironmentVariable("PLAY_GAMES_SIGN_IN") == "1";

		static PlayGamesPlatform instance;

		readonly LocalUser user = new LocalUser();
		readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		readonly SavedGameClient savedGame;

		PlayGamesPlatform(PlayGamesClientConfiguration configuration)
		{
			savedGame = new SavedGameClient(this, configuration.SavedGamesEnabled);
		}

		public static PlayGamesPlatform Instance
		{
			get { return instance ?? (instance = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration)); }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform(configuration);
		}

		/// <summary>Makes Google Play Games the platform behind Unity's Social.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ISavedGameClient SavedGame { get { return savedGame; } }

		public ILocalUser localUser { get { return user; } }

		internal bool IsAuthenticated { get { return user.authenticated; } }

		public void SignOut()
		{
			user.authenticated = false;
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated)
			{
				Achievement achievement;
				if (!achievements.TryGetValue(achievementID, out achievement))
					achievements[achievementID] = achievement = new Achievement { id = achievementID };
				achievement.percentCompleted = Math.Max(achievement.percentCompleted, progress);
				Debug.Log("Play Games stand-in: achievement " + achievementID + " at " + achievement.percentCompleted.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + "%");
			}
			if (callback != null)
				callback(user.authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (callback != null)
				callback(user.authenticated);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(user.authenticated ? achievements.Values.ToArray<IAchievement>() : new IAchievement[0]);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Play Games stand-in: the achievements screen is not shown here (signed in: " + user.authenticated + ")");
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Play Games stand-in: the leaderboards screen is not shown here (signed in: " + user.authenticated + ")");
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = SignInSucceeds;
				Debug.Log("Play Games stand-in: sign-in " + (authenticated ? "succeeded" : "failed"));
				callback(authenticated);
			}
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100.0; } }
		}
	}
}
