/*
 * Fires one animator trigger, picked at random and weighted by each entry's coefficient, when a
 * state machine or state is entered. Awake sums the coefficients during play.
 * ActivateRandomTrigger draws a number in that range and walks the running sums to find the
 * matching entry. Trigger name hashes are computed on first use and kept.
 */
using UnityEngine;

namespace elbeRo.Animation.Animator.StateMachineBehaviours
{
    [System.Serializable]
    public class TriggerProbability
    {
        [Name("Trigger")]
        public string name;

        public float probabilityCoefficient;

        [SerializeField, HideInInspector]
        private int hash;

        public int Hash
        {
            get
            {
                // A hash of zero means it has not been computed yet. Once it is set, it is
                // serialized and reused, so it reflects the name at the time of first access.
                if (hash == 0)
                    hash = UnityEngine.Animator.StringToHash(name);

                return hash;
            }
        }
    }

    /// <summary>
    /// Activates a random trigger at init
    /// </summary>
    public class RandomTriggerBehaviour : StateMachineBehaviourWrapper
    {

        [SerializeField, HideInInspector]
        private TriggerProbability[] possibleTriggers;


        [SerializeField]
        bool log;

        [SerializeField]
        string logName;


        float totalCoefficient;

        /// <summary>
        /// Recomputes the sum and also overwrites the cached total used by the draw.
        /// </summary>
        public float GetProbability
        {
            get
            {
                totalCoefficient = 0;
                for (int i = 0; i < possibleTriggers.Length; i++)
                    totalCoefficient += possibleTriggers[i].probabilityCoefficient;

                return totalCoefficient;
            }
        }

        void Awake()
        {
            // Skipped outside play mode, so the total is summed only during play.
            if (Application.isPlaying)
            {
                totalCoefficient = 0;
                for (int i = 0; i < possibleTriggers.Length; i++)
                    totalCoefficient += possibleTriggers[i].probabilityCoefficient;
            }
        }

        /// <summary>
        /// Set on the first OnStateMachineEnter and never cleared, so from then on OnStateEnter no
        /// longer draws a trigger.
        /// </summary>
        bool isStatemachine;


        public override void OnStateMachineEnter(UnityEngine.Animator animator, int stateMachinePathHash)
        {
            if(log)
                Debug.LogError(logName + ": OnStateMachineEnter");

            isStatemachine = true;
            ActivateRandomTrigger(ref animator);
            base.OnStateMachineEnter(animator, stateMachinePathHash);
        }

        public override void OnStateEnter(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (!isStatemachine)
            {
                if(log)
                  Debug.LogError(logName + ": OnStateEnter");

                ActivateRandomTrigger(ref animator);
            }

            base.OnStateEnter(animator, stateInfo, layerIndex);
        }

        /// <summary>
        /// Sets a Trigger in the animator if succeded
        /// </summary>
        /// <param name="animator"></param>
        private void ActivateRandomTrigger(ref UnityEngine.Animator animator)
        {
            // For example, coefficients 1 and 3 give a total of 4, and a draw of 2.5 passes the
            // running sum of 1 and stops at 4, picking the second trigger. Zero-weight entries are
            // never picked, and an empty array sets nothing.
            float random = UnityEngine.Random.Range(0, totalCoefficient);

            float afterProbability = 0;
            int count = possibleTriggers.Length;

            for (int i = 0; i < count; i++)
            {
                afterProbability += possibleTriggers[i].probabilityCoefficient;

                // A draw exactly equal to the total meets no strict inequality, so no trigger is
                // set.
                if (random < afterProbability)
                {
                    animator.SetTrigger(possibleTriggers[i].Hash);

                    if (log)
                    {
                        Debug.Log(logName + ": activated random trigger: " + possibleTriggers[i].name);
                    }
                    return;
                }
            }
        }
    }
}
