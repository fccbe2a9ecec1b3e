/*
 * Building statemachine graph that can search its nodes by type. UpgradeStates refills one cached
 * list with every UpgradeState node, in node order, and returns that list. BuildingSettings casts
 * the controller directly, so a controller of another type throws.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine
{
    using elbeRo.Graphs;
    using elbeRo.Statemachine;
    using System.Collections.Generic;

    public class BuildingStatemachine : SerializedStatemachine
    {
        /// <summary>
        /// Shared between calls: each read of UpgradeStates clears and refills this same list, so a
        /// list obtained earlier changes on the next read.
        /// </summary>
        IList<UpgradeState> cachedUpgradeStates = new List<UpgradeState>();

        public List<UpgradeState> UpgradeStates {
            get {
                cachedUpgradeStates.Clear();
                FindAllStates(cachedUpgradeStates);
                // The cast holds because the field is created as a List in its initializer.
                return (List<UpgradeState>)cachedUpgradeStates;
            }
        }

        public BuildingSettings BuildingSettings {
            get { return (BuildingSettings)controller; }
        }

        /// <summary>
        /// Returns the first node in list order that is a T, or null when none matches.
        /// </summary>
        T FindFirstState<T>() where T : SerializedNode
        {
            int count = nodes.Count;
            for (int i = 0; i < count; ++i)
            {
                if (nodes[i] is T)
                {
                    return nodes[i] as T;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Appends matches without clearing results, so clearing first is left to the caller.
        /// </summary>
        void FindAllStates<T>(IList<T> results) where T : SerializedNode
        {
            int count = nodes.Count;
            for (int i = 0; i < count; ++i)
            {
                if (nodes[i] is T)
                {
                    results.Add(nodes[i] as T);
                }
            }
        }
    }
}
