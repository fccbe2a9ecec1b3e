/*
 * Controller for the game-object state machine, carrying a serialized GUID id and exposing its
 * root graph cast to this module's StateMachine type.
 */
using System;
using UnityEngine;

namespace elbeRo.GameObjectStateMachine 
{
	public sealed class GameObjectController : elbeRo.Statemachine.StatemachineController, Database.IIdAsset
	{
		/// <summary>
		/// Never assigned here, so it stays null, and that is also the default value of id.
		/// </summary>
		public static readonly string InvalidId;

        [SerializeField, Attributes.Guid, VerifyNotNullOrEmpty] 
        string id = InvalidId;
        public string Id { get { return id; } }

        static GameObjectController()
        {
        }
        

        public StateMachine GameObjectStateMachine
        {
            get
            {
                return rootGraph as StateMachine;
            }
        }
	}
}
