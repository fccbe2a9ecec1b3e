/*
 * Adds an eyes texture to the animal agent. Here the second material of the skinned mesh holds the
 * eyes. The controller setter applies the eyes after the base class applies the body texture. That
 * order matters because the base setter also writes the body texture into material 1, and this
 * write overwrites it.
 */
using PetHotel.GameLogic.Agent;
using PetHotel.GameLogic.Animals.Behaviour;
using UnityEngine;

namespace PetHotel.GameLogic.Animals
{
    /// <summary>
    /// Responsable for the visual implementation of a rodent 
    /// </summary>
    public abstract class AbstractRodentAgent : AbstractAnimalAgent
    {
        #region Variables
        private Texture2D eyesTexture;
        #endregion

        #region Properties
        public override IAgentController Controller
        {
            get
            {
                return base.Controller;
            }
            set
            {
                // The base setter runs first and may put the main texture into material 1. If the
                // rodent behaviour has no eyes texture, material 1 keeps that main texture.
                base.Controller = value;
                if (Controller != null)
                {
                    AbstractRodentBehaviour animalBehaviour = (Controller.Record as AnimalRecord).Settings.GetBehaviour<AbstractRodentBehaviour>();
                    if (animalBehaviour && animalBehaviour.EyesTexture)
                        this.EyesTexture = animalBehaviour.EyesTexture;
                }
            }
        }


        /// <summary>
        /// Sets or gets the eyes of the rodent
        /// </summary>
        public Texture2D EyesTexture
        {
            get
            {
                // Reads material 1 once and caches it, so the renderer must have at least two
                // materials.
                if (!eyesTexture)
                {
                    SkinnedMeshRenderer skinnedRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
                    if (skinnedRenderer)
                        eyesTexture = (Texture2D)skinnedRenderer.materials[1].mainTexture;
                }
                return eyesTexture;
            }
            set
            {
                eyesTexture = value;

                SkinnedMeshRenderer skinnedRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinnedRenderer)
                    skinnedRenderer.materials[1].mainTexture = eyesTexture;
            }
        }
        #endregion
    }
}
