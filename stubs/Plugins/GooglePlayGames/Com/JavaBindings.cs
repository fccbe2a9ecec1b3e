// Stands in for the Google Play Games plugin (not in the tree): the Java bindings of Google Play services
// (Com.Google.Android.Gms) that the binding interfaces in src/Com name. No Java runtime is here; nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public class GoogleApiClient
	{
	}

	public class PendingResult<R> where R : Result
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface PlayerStats
	{
	}

	public abstract class Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult
	{
		public abstract Common.Api.Status getStatus();
		public abstract PlayerStats getPlayerStats();
	}
}
