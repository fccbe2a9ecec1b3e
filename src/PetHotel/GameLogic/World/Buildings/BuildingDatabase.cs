/*
 * Static helpers that read every BuildingSettings asset from the registered database and append
 * them in database order to a caller's list, either all of them or only those matching a
 * predicate.
 */
#region

using System;
using System.Collections.Generic;
using elbeRo.Database;

#endregion

namespace PetHotel.GameLogic.World.Buildings
{
    public sealed class BuildingDatabase : AbstractDatabase<BuildingSettings>
    {
        public static void GetAllBuildings(IList<BuildingSettings> buildings)
        {
            AbstractDatabase<BuildingSettings> database;
            Data.TryGetDatabase(out database);
            var assetCount = database.GetAssetCount();
            for (int i = 0; i < assetCount; ++i)
            {
                buildings.Add(database.GetAssetAt(i));
            }
        }

        /// <summary>
        /// Matches are appended, so a caller that wants only this call's results must clear the
        /// list first.
        /// </summary>
        public static void FindAll(IList<BuildingSettings> buildings, Predicate<BuildingSettings> predicate)
        {
            AbstractDatabase<BuildingSettings> database;
            Data.TryGetDatabase(out database);
            var assetCount = database.GetAssetCount();
            for (int i = 0; i < assetCount; ++i)
            {
                var asset = database.GetAssetAt(i);
                if (predicate(asset))
                {
                    buildings.Add(asset);
                }
            }
        }
    }
}
