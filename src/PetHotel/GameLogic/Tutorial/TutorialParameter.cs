/*
 * Serializable pair of a statemachine parameter and an object value; SynchronizeParameters copies
 * the value onto the controller parameter with the same name.
 */
using System;
using UnityEngine;
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Tutorial
{
    [Serializable]
    public class TutorialParameter
    {
        [SerializeField]
        [HideInInspector]
        private SerializedParameter parameter;

        [SerializeField]
        [HideInInspector]
        private UnityEngine.Object value;

        public SerializedParameter Parameter {
            get {
                return parameter;
            }
        }

        public UnityEngine.Object Value {
            get {
                return value;
            }
        }
    }
}
