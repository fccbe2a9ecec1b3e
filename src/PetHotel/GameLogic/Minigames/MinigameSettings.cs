/*
 * Minigame asset: a statemachine controller with a GUID id and a preview sprite, whose root graph
 * is exposed as a MinigameStatemachine.
 */
using elbeRo;
using elbeRo.Database;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Minigames.Statemachine;
using System;
using UnityEngine;

namespace PetHotel.GameLogic.Minigames
{
    public sealed class MinigameSettings : StatemachineController, IIdAsset
    {
        /// <summary>
        /// Has no initializer, so it is null, and new assets start with a null id.
        /// </summary>
        public static readonly string InvalidId;

        [SerializeField]
        [elbeRo.Attributes.Guid]
        [VerifyNotNullOrEmpty]
        private string id = InvalidId;


        [SerializeField]
        [elbeRo.Attributes.Preview(typeof(Sprite))]
        private Sprite image = null;


        public string Id
        {
            get { return id; }
        }

        public Sprite Image
        {
            get { return image; }
        }

        public MinigameStatemachine MinigameStatemachine
        {
            // Null when the root graph is not a MinigameStatemachine.
            get { return this.rootGraph as MinigameStatemachine; }
        }
    }
}
