/*
 * Pairs a saved BuildingRecord with its scene AbstractBuilding and owns an EnclosureController for
 * each enclosure of that building that has settings. The constructor links both the record and the
 * building back to this controller and loads or creates each enclosure's record. Dispose undoes
 * those links, disposes the enclosures and shuts the building's statemachine down. The query and
 * iteration helpers let BuildingManager search enclosures across buildings.
 */
#region

using System;
using System.Collections.Generic;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using UnityEngine;

#endregion

namespace PetHotel.GameLogic.World.Buildings
{
    public class BuildingController : IDisposable
    {
        private List<EnclosureController> enclosures = new List<EnclosureController>();

        public BuildingController(BuildingRecord record, AbstractBuilding building)
        {
            Building = building;
            Record = record;

            Record.Controller = this;
            Building.Controller = this;

            // Enclosures without Settings are skipped, so they get neither a record nor a
            // controller.
            for (int i = 0; i < building.Enclosures.Length; i++)
            {
                var enclosure = building.Enclosures[i];
                if (enclosure.Settings)
                {
                    var enclosureRecord = record.LoadOrCreateEnclosure(enclosure.Settings);
                    var controller = new EnclosureController(enclosureRecord, enclosure);
                    enclosures.Add(controller);
                }
            }
        }

        public AbstractBuilding Building { get; private set; }

        public BuildingRuntime Runtime
        {
            get { return Building.Runtime; }
        }

        public BuildingRecord Record { get; private set; }

        public bool IsUnlocked
        {
            get { return Record.IsUnlocked; }
        }

        public delegate void EnclosureDelegate(EnclosureController enclosure);

        /// <summary>
        /// These conversions make `if (controller)` a plain reference null check, as used in
        /// Dispose's callers and in BuildingManager.
        /// </summary>
        public static implicit operator bool(BuildingController obj)
        {
            return (obj != null);
        }

        public static bool operator true(BuildingController obj)
        {
            return (obj != null);
        }

        public static bool operator false(BuildingController obj)
        {
            return (obj == null);
        }


        public void Dispose()
        {
            // Walks backwards so that RemoveAt never shifts an element that has not yet been
            // visited.
            for (int i = enclosures.Count; --i >= 0;)
            {
                enclosures[i].Dispose();
                enclosures.RemoveAt(i);
            }
            if (Building)
            {
                Building.ShutdownStatemachine();
                Building.Controller = null;
            }
            if (Record)
            {
                Record.Controller = null;
            }
        }

        public AnimalType AnimalType
        {
            get { return Record.Settings.AnimalType; }
        }

        public bool IsInteractable
        {
            get { return Building.IsInteractable; }
            // Applies the flag to every enclosure first and then to the building's collider.
            set
            {
                ForEachEnclosure(e => { e.IsInteractable = value; });
                Building.IsInteractable = value;
            }
        }

        public void EnableInteractableObjects(bool enable)
        {
            ForEachEnclosure(e => e.EnableInteractableObjects(enable));
        }

        public EnclosureController FindFirst(Predicate<EnclosureController> predicate)
        {
            for (int i = enclosures.Count, j = 0; j < i; ++j)
            {
                if (predicate(enclosures[j]))
                {
                    return enclosures[j];
                }
            }
            return null;
        }

        /// <summary>
        /// Matches are appended, and results is never cleared.
        /// </summary>
        public void FindAll(IList<EnclosureController> results, Predicate<EnclosureController> predicate)
        {
            for (int i = enclosures.Count, j = 0; j < i; ++j)
            {
                if (predicate(enclosures[j]))
                {
                    results.Add(enclosures[j]);
                }
            }
        }

        public int CountAll(Predicate<EnclosureController> predicate)
        {
            int count = 0;
            for (int i = enclosures.Count, j = 0; j < i; ++j)
            {
                if (predicate(enclosures[j]))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Iterates over a copy, so a callback may add or remove enclosures, for example through
        /// RemoveEnclosure, without disturbing the loop.
        /// </summary>
        public void ForEachEnclosure(EnclosureDelegate callback)
        {
            int count = enclosures.Count;
            var array = new EnclosureController[count];
            enclosures.CopyTo(array, 0);
            for (int i = 0; i < count; ++i)
            {
                callback(array[i]);
            }
        }

        /// <summary>
        /// Only an enclosure that was actually in the list is disposed.
        /// </summary>
        public bool RemoveEnclosure(EnclosureController controller)
        {
            var result = enclosures.Remove(controller);
            if (result)
            {
                controller.Dispose();
            }
            return result;
        }

        public GameObject SetModel(GameObject modelPrefab)
        {
            return Building.SetModel(modelPrefab);
        }
    }
}
