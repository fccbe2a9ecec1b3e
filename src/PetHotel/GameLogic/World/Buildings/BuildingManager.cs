/*
 * Keeps a static list of BuildingController instances. Initialize finds the scene's
 * AbstractBuilding components, loads or creates each one's BuildingRecord from the player's
 * record, and builds a controller that starts the building's statemachine. Shutdown disposes and
 * removes them all. The remaining methods look up buildings by animal type or record, and query
 * enclosures across every building in list order.
 */
#region

using System;
using System.Collections.Generic;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using UnityEngine;
using Object = UnityEngine.Object;

#endregion

namespace PetHotel.GameLogic.World.Buildings
{
    public sealed class BuildingManager : Singleton<BuildingManager>
    {
        public delegate void BuildingDelegate(BuildingController building);

        /// <summary>
        /// This list is static and shared by all callers, and Shutdown is what empties it.
        /// </summary>
        private static List<BuildingController> buildingControllers = new List<BuildingController>();

        public static void Initialize(IPlayer player)
        {
            //Let this manager handle the initialization of all buildings
            PlayerRecord playerRecord = player.Record;

            // FindObjectsOfType returns only active objects, so inactive buildings get no
            // controller.
            var buildings = Object.FindObjectsOfType<AbstractBuilding>();
            for (int i = 0; i < buildings.Length; i++)
            {
                var building = buildings[i];

                BuildingRecord buildingRecord = playerRecord.Buildings.LoadOrCreateRecord(building.Settings);
                // A record whose bool conversion is false is skipped, and its building stays
                // without a controller.
                if (buildingRecord)
                {
                    CreateController(buildingRecord, buildings[i]);
                }
            }
        }

        public static void Shutdown()
        {
            // Walks backwards so that RemoveAt does not skip entries.
            for (int i = buildingControllers.Count; --i >= 0;)
            {
                var controller = buildingControllers[i];
                controller.Dispose();
                buildingControllers.RemoveAt(i);
            }
        }

        private static BuildingController CreateController(BuildingRecord record, AbstractBuilding building)
        {
            BuildingController controller = null;
            // A record already bound to a controller is left alone, and null is returned.
            if (record.Controller == null)
            {
                controller = new BuildingController(record, building);
                // The BuildingController constructor has already set record.Controller to the new
                // controller, so this adds the new instance; the next line reassigns the same
                // value.
                buildingControllers.Add(record.Controller);
                record.Controller = controller;
                // Because the constructor set building.Controller, the building's Record is
                // available here and the runtime starts.
                building.InitializeStatemachine();
            }
            return controller;
        }

        /// <summary>
        /// Returns the first controller, in list order, whose record's AnimalType matches.
        /// </summary>
        public static bool TryGetBuilding(AnimalType animalType, out BuildingController building)
        {
            building = null;
            for (int i = 0; i < buildingControllers.Count; ++i)
            {
                if (buildingControllers[i].AnimalType == animalType)
                {
                    building = buildingControllers[i];
                    return true;
                }
            }
            return false;
        }

        public static bool RemoveBuilding(BuildingController controller)
        {
            bool result = buildingControllers.Remove(controller);
            if (result)
            {
                controller.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Unlike the other methods this one is an instance method; it iterates over a copy so
        /// callbacks can add or remove buildings safely.
        /// </summary>
        public void ForEachBuilding(BuildingDelegate callback)
        {
            int count = buildingControllers.Count;
            var array = new BuildingController[count];
            buildingControllers.CopyTo(array, 0);
            for (int i = 0; i < count; ++i)
            {
                callback(array[i]);
            }
        }

        public static void FindAllEnclosures(IList<EnclosureController> results, System.Predicate<EnclosureController> predicate)
        {
            for (int i = 0; i < buildingControllers.Count; ++i)
            {
                buildingControllers[i].FindAll(results, predicate);
            }
        }

        public static int CountAllEnclosure(System.Predicate<EnclosureController> predicate)
        {
            int count = 0;
            for (int i = 0; i < buildingControllers.Count; ++i)
            {
                count += buildingControllers[i].CountAll(predicate);
            }
            return count;
        }

        /// <summary>
        /// Searches buildings in list order and returns the first matching enclosure found.
        /// </summary>
        public static EnclosureController FindFirstEnclosure(System.Predicate<EnclosureController> predicate)
        {
            for (int i = 0; i < buildingControllers.Count; ++i)
            {
                var enclosure = buildingControllers[i].FindFirst(predicate);
                if (enclosure)
                {
                    return enclosure;
                }
            }
            return null;
        }

        public static void OnDayCycled()
        {
        }

        public static bool TryGetBuildingRuntime(BuildingRecord buildingRecord, out BuildingRuntime buildingRuntime)
        {
            buildingRuntime = null;
            // The controller is found by comparing its Record with the given record using ==.
            var controller = buildingControllers.Find((b) => { return b.Record == buildingRecord; });
            if (controller)
            {
                buildingRuntime = controller.Runtime;
                return true;
            }
            return false;
        }
    }
}
