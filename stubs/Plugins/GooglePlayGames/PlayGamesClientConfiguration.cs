// Stands in for the Google Play Games plugin (not in the tree): PlayGamesClientConfiguration and its Builder, the
// options the platform is initialized with (here only whether saved games are enabled).
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

		public bool SavedGamesEnabled { get; private set; }

		public class Builder
		{
			bool savedGames;

			public Builder EnableSavedGames()
			{
				savedGames = true;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration { SavedGamesEnabled = savedGames };
			}
		}
	}
}
