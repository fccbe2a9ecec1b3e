using UnityEngine;
using elbeRo.Animation.Animator.StateMachineBehaviours;

namespace elbeRo.Animation.Animator.StateMachineBehaviours.Audio
{

    /// <summary>
    /// No Base Class to produce more visible component name in InspectorInspectorExtension
    /// </summary>
    public abstract class AbstractAudioBehaviour : StateMachineBehaviourWrapper { }

    

    /// <summary>
    ///  OnEnter State:
    ///  Play audio object
    ///  
    ///  OnExit State:
    ///  stop playing (if flagged) audio object
    /// </summary>
    [AddComponentMenu("Audio/Play Audio")]
    public class PlayAudio : AbstractAudioBehaviour
    {
        [SerializeField]
        AudioObject audio;

        [SerializeField]
        bool useAnimatorPosition;

        [SerializeField]
        bool stopOnExit;

        AudioObjectComponent audioInstance;

        public override void OnStateEnter(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Without an audio asset nothing plays, and audioInstance keeps whatever an earlier
            // entry stored.
            if(audio)
                audioInstance = AudioManager.Play(audio, useAnimatorPosition ? animator.transform : null);         
        }

        public override void OnStateExit(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Only the instance started by the latest entry is stopped; with stopOnExit off, the
            // sound keeps playing after the state ends.
            if (stopOnExit && audioInstance)
                audioInstance.Stop();
        }
    }
}
