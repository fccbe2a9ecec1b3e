/*
 * Base for scene objects driven by an agent controller. The agent holds only the controller link
 * and reaches its record through it. It moves by writing its cached transform directly, while
 * pointer events and animation are left to subclasses. When destroyed, it clears both links.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using elbeRo.Serialization;
using PetHotel.GameLogic.Animals;

namespace PetHotel.GameLogic.Agent
{
    public abstract class AbstractAgent : CachedMonoBehaviour, IAgent, IEntity
    {
        public virtual IAgentController Controller { get; set; }

        public abstract event Action<AbstractAnimalAgent, PointerEventData> OnPointerClick;
        public abstract event Action<AbstractAnimalAgent, PointerEventData> OnPointerMove;

        /// <summary>
        /// Null whenever no controller is attached; the agent keeps no record of its own.
        /// </summary>
        public IAgentRecord Record
        {
            get
            {
                if (Controller != null)
                {
                    return Controller.Record;
                }
                return null;
            }
        }

        public new Transform Transform
        {
            get
            {
                return cachedTransform;
            }
        }

        /// <summary>
        /// Record is read through Controller, so the record's back link is cleared before Controller.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if(Record != null)
            {
                Record.Controller = null;
            }
            Controller = null;
        }

        /// <summary>
        /// Sets the position directly on the cached transform, with no interpolation; subclasses
        /// can override to change this.
        /// </summary>
        public virtual void MovePosition(Vector3 position)
        {
            cachedTransform.position = position;
        }

        public virtual void MoveRotation(Quaternion rotation)
        {
            cachedTransform.rotation = rotation;
        }

        public abstract void TriggerAnimation(string trigger, int index = -1);

        public abstract void PlayAnimation(string name, int index = -1);
    }
}
