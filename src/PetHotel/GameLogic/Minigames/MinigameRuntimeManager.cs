/*
 * Runs minigames as a stack of MinigameRuntimeBehaviour objects, each on its own child GameObject,
 * with the last one started counting as Current. Starting a minigame adds a new behaviour and
 * disables the one that was on top, so only the newest one runs. Stopping one removes and destroys
 * it, then re-enables the entry now on top. Minigames are matched by settings Id, so starting one
 * that is already running returns its existing runtime. Listeners learn of changes through the
 * static started and stopped events.
 */
using elbeRo;
using PetHotel.GameLogic.Minigames.Statemachine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PetHotel.GameLogic.Minigames
{
    [AddComponentMenu("")]
    public sealed class MinigameRuntimeManager : AutoCreatedMonoBehaviourSingleton<MinigameRuntimeManager>
    {
        public static event Action<MinigameRuntime> OnMinigameStarted;

        public static event Action<MinigameRuntime> OnMinigameStopped;

        // ---


        private List<MinigameRuntimeBehaviour> minigameRuntimes = new List<MinigameRuntimeBehaviour>();


        public static MinigameRuntime Current
        {
            get
            {
                // Null when no minigame is running.
                MinigameRuntimeBehaviour lastBehaviour = Instance.minigameRuntimes.LastOrDefault();
                return lastBehaviour != null ? lastBehaviour.Runtime : null;
            }
        }

        private static bool TryGetMinigameRuntimeBehaviour(MinigameSettings minigame, out MinigameRuntimeBehaviour minigameRuntime)
        {
            minigameRuntime = null;


            for (int i = 0; i < Instance.minigameRuntimes.Count; i++)
            {
                MinigameRuntimeBehaviour runtimeInList = Instance.minigameRuntimes[i];



                // Matching by Id rather than by reference means two settings objects with the same
                // Id count as one minigame.
                if (runtimeInList.Runtime.MinigameSettingsInstance.Id == minigame.Id)
                {
                    minigameRuntime = runtimeInList;
                    return true;
                }
            }


            return false;
        }

        private static bool TryGetMinigameRuntimeBehaviour(MinigameRuntime minigameRuntime, out MinigameRuntimeBehaviour behaviour)
        {
            behaviour = null;


            for (int i = 0; i < Instance.minigameRuntimes.Count; i++)
            {
                MinigameRuntimeBehaviour behaviourInList = Instance.minigameRuntimes[i];

                // Matches by reference, not by Id.
                if (behaviourInList.Runtime == minigameRuntime)
                {
                    behaviour = behaviourInList;
                    return true;
                }
            }

            return false;
        }

        public static bool TryGetMinigameRuntime(MinigameSettings minigame, out MinigameRuntime minigameRuntime)
        {
            minigameRuntime = null;



            MinigameRuntimeBehaviour behaviour = null;

            if (TryGetMinigameRuntimeBehaviour(minigame, out behaviour) && behaviour != null)
            {
                minigameRuntime = behaviour.Runtime;
                // Returns false if the behaviour exists but its Runtime is still null.
                return minigameRuntime != null;
            }


            return false;
        }

        public static MinigameRuntime StartMinigame(MinigameSettings minigame, IMinigameTarget target)
        {
            MinigameRuntime result = null;



            if (minigame != null)
            {
                // An already running minigame returns its runtime without raising
                // OnMinigameStarted or changing its place in the stack.
                if (!TryGetMinigameRuntime(minigame, out result))
                {
                    GameObject behaviourContainer = new GameObject(minigame.name);
                    behaviourContainer.transform.parent = Instance.cachedTransform;


                    MinigameRuntimeBehaviour runtimeBehaviour = behaviourContainer.AddComponent<MinigameRuntimeBehaviour>();

                    // Read before the Add below; read afterwards, LastOrDefault would return the
                    // new behaviour instead of the one to disable.
                    MinigameRuntimeBehaviour currentBehaviour = Instance.minigameRuntimes.LastOrDefault();


                    // Added before Initialize, so Current already resolves to this behaviour while
                    // it initializes.
                    Instance.minigameRuntimes.Add(runtimeBehaviour);
                    runtimeBehaviour.Initialize(minigame, target);
                    result = runtimeBehaviour.Runtime;


                    // Raised while the previous minigame is still enabled; it is disabled only
                    // after the handlers return.
                    if (OnMinigameStarted != null)
                    {
                        OnMinigameStarted.Invoke(runtimeBehaviour.Runtime);
                    }


                    // Null when this is the first minigame on the stack.
                    if (currentBehaviour)
                    {
                        currentBehaviour.enabled = false;
                    }
                }
            }
            else
            {
                Debug.LogError("The specified minigame is null.", Instance);
            }



            return result;
        }

        public static void StopAllMinigames()
        {
            // Walks from the last entry to the first: i starts at Count and is decremented before
            // each test, so it visits Count - 1 down to 0.
            for (int i = Instance.minigameRuntimes.Count; (i -= 1) >= 0; )
            {
                MinigameRuntimeBehaviour behaviour = Instance.minigameRuntimes[i];
                // Unlike StopMinigame, this raises no OnMinigameStopped event and re-enables
                // nothing.
                UnityEngine.Object.Destroy(behaviour.cachedGameObject);
            }

            Instance.minigameRuntimes.Clear();
        }

        public static bool StopMinigame(MinigameSettings minigame)
        {
            MinigameRuntimeBehaviour behaviour = null;



            // Logs an error for a null asset or one that is not running, and returns false in both
            // cases.
            if (minigame != null)
            {
                if (TryGetMinigameRuntimeBehaviour(minigame, out behaviour))
                {
                    StopMinigame(behaviour);
                    return true;
                }
                else
                {
                    Debug.LogError("The specified minigame asset has no runtime behaviour.", Instance);
                }
            }
            else
            {
                Debug.LogError("The specified minigame asset is null.", Instance);
            }


            return false;
        }

        private static void StopMinigame(MinigameRuntimeBehaviour minigameRuntime)
        {
            // Disabled and removed before the event, so handlers already see Current without this
            // minigame.
            minigameRuntime.enabled = false;
            Instance.minigameRuntimes.Remove(minigameRuntime);


            if (OnMinigameStopped != null)
            {
                OnMinigameStopped.Invoke(minigameRuntime.Runtime);
            }


            // Skipped when the behaviour was already destroyed.
            if (minigameRuntime)
            {
                UnityEngine.Object.Destroy(minigameRuntime.cachedGameObject);
            }


            // The last remaining entry, the new current one, is the one re-enabled.
            MinigameRuntimeBehaviour next = Instance.minigameRuntimes.LastOrDefault();

            // If the stopped minigame was not the top one, the top one is still enabled and
            // setting enabled again changes nothing.
            if (next)
            {
                next.enabled = true;
            }
        }

        /// <summary>
        /// Stops a minigame by its runtime object; logs an error and returns false if that runtime
        /// is not on the stack.
        /// </summary>
        public static bool StopMinigame(MinigameRuntime minigameRuntime)
        {
            MinigameRuntimeBehaviour behaviour = null;

            if (TryGetMinigameRuntimeBehaviour(minigameRuntime, out behaviour))
            {
                StopMinigame(behaviour);
                return true;
            }
            else
            {
                Debug.LogError("The specified minigame runtime has no behaviour.", Instance);
            }


            return false;
        }
    }
}
