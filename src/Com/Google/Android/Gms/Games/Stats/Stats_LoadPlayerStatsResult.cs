/*
 * A result type that also exposes the loaded player stats through getPlayerStats.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
   public interface Stats_LoadPlayerStatsResult : Result
   {
      PlayerStats getPlayerStats();
   }
}
