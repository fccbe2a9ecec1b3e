/*
 * Writes one configured list of animator parameters on entry and another on exit. Each
 * AnimatorParameter carries a name, a type and one value field per type, with its name hash cached
 * on first use. Once the behaviour has received a state machine entry, the machine's enter and
 * exit callbacks drive the lists and the state callbacks are skipped; otherwise the state
 * callbacks drive them. SetAnimatorParameters applies a list in order and builds a log message
 * describing each change.
 */
using UnityEngine;

namespace elbeRo.Animation.Animator.StateMachineBehaviours
{
    /// <summary>
    /// Parameter configurator for a custom animation controller
    /// </summary>
    [System.Serializable]
    public class AnimatorParameter
    {
        public string name;

        public UnityEngine.AnimatorControllerParameterType type;

        [HideInInspector]
        public bool altColor;
        [HideInInspector]
        public bool enable;
        /// <summary>
        /// Only the value field that matches type is read; intValue is used for Int and floatValue
        /// for Float.
        /// </summary>
        [HideInInspector]
        public int intValue;
        [HideInInspector]
        public float floatValue;

        [SerializeField, HideInInspector]
        private int hash;

        public int Hash
        {
            get
            {
                // A hash of zero means it has not been computed yet. Once it is stored, it is
                // reused, so renaming the parameter later does not change the hash.
                if (hash == 0)
                    hash = UnityEngine.Animator.StringToHash(name);

                return hash;
            }
        }
    }

    /// <summary>
    ///  This State StateMachineBehaviour sets a list of Animator OnEntering or OnExiting Parameters (Bool, Int, Float, Trigger)
    /// </summary>
    public class SetAnimatorParameter : StateMachineBehaviourWrapper
    {

        [SerializeField, HideInInspector]
        private AnimatorParameter[] onEnterParameters;

        [SerializeField, HideInInspector]
        private AnimatorParameter[] onExitParameters;


        [SerializeField]
        bool log;

        [SerializeField]
        string logName;

        /// <summary>
        /// Set on OnStateMachineEnter and never cleared; after that the state enter and exit
        /// callbacks stop applying their lists.
        /// </summary>
        bool isStatemachine;



        public override void OnStateMachineEnter(UnityEngine.Animator animator, int stateMachinePathHash)
        {
            // The header starts the message, and each applied parameter appends its own line, for
            // example "Door: OnStateMachineEnter", then "Bool Parameter - Open set to: True".
            string logMessage = logName + ": OnStateMachineEnter\n";

            isStatemachine = true;
            SetAnimatorParameters(onEnterParameters, animator, logMessage);

            base.OnStateMachineEnter(animator, stateMachinePathHash);
        }

        public override void OnStateMachineExit(UnityEngine.Animator animator, int stateMachinePathHash)
        {
            // The exit list runs here only after entry came through the state machine path, which
            // keeps the state and machine callbacks from both applying it.
            if(isStatemachine)
            {
                string logMessage = logName + ": OnStateMachineExit\n";
                SetAnimatorParameters(onExitParameters, animator, logMessage);
            }

            base.OnStateMachineExit(animator, stateMachinePathHash);
        }

        public override void OnStateEnter(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Before any state machine entry, the state callbacks drive the lists.
            if (!isStatemachine)
            {
                string logMessage = logName + ": OnStateEnter\n";
                SetAnimatorParameters(onEnterParameters, animator, logMessage);
            }

            base.OnStateEnter(animator, stateInfo, layerIndex);
        }

        public override void OnStateExit(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (!isStatemachine)
            {
                string logMessage = logName + ": OnStateExit\n";
                SetAnimatorParameters(onExitParameters, animator, logMessage);
            }

            base.OnStateExit(animator, stateInfo, layerIndex);
        }

        /// <summary>
        /// Sets the parameters
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="animator"></param>
        /// <param name="logMessage"></param>
        private void SetAnimatorParameters(AnimatorParameter[] parameters, UnityEngine.Animator animator, string logMessage = null)
        {
            for (int i = 0; i < parameters.Length; i++)
            {
                AnimatorParameter currentParameter = parameters[i];

                // Only Bool, Float, Int and Trigger are handled; any other type is skipped and
                // adds nothing to the message.
                switch (currentParameter.type)
                {
                    case AnimatorControllerParameterType.Bool:
                        animator.SetBool(currentParameter.Hash, currentParameter.enable);

                        logMessage += string.Format("Bool Parameter - {0} set to: {1}\n", currentParameter.name, currentParameter.enable);
                        break;

                    case AnimatorControllerParameterType.Float:
                        animator.SetFloat(currentParameter.Hash, currentParameter.floatValue);
                        logMessage += string.Format("Float Parameter - {0} set to: {1}\n", currentParameter.name, currentParameter.floatValue);
                        break;

                    case AnimatorControllerParameterType.Int:
                        animator.SetInteger(currentParameter.Hash, currentParameter.intValue);

                        logMessage += string.Format("Int Parameter - {0} set to: {1}\n", currentParameter.name, currentParameter.intValue);
                        break;

                    case AnimatorControllerParameterType.Trigger:
                        if (currentParameter.enable)
                        {
                            animator.SetTrigger(currentParameter.Hash);
                            logMessage += string.Format("Trigger - {0} set to: {1}\n", currentParameter.name, currentParameter.enable);
                        }
                        else
                        {
                            // With enable off, a pending trigger is cleared instead of being
                            // fired.
                            animator.ResetTrigger(currentParameter.Hash);
                            logMessage += string.Format("Parameter - {0} set to: {1}\n", currentParameter.name, currentParameter.enable);
                        }
                        break;
                }
            }

            // The message is built for every call but written to the console, at error level, only
            // when log is set.
            if (log)
                Debug.LogError(logMessage);
        }
    }
}
