using System;
using PetHotel.GameLogic.Animals;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.Agent
{
	/// <summary>
	/// Interface for a agent. Access to the gameobject of an agent is only allowed in the View-Layer (<see cref="IAgentController"/>).
	/// </summary>
	public interface IAgent : IEntity
	{
		/// <summary>
		/// Gets or sets the controller for the agent.
		/// </summary>
		IAgentController Controller { get; set; }

		/// <summary>
		/// Returns the record for the agent.
		/// </summary>
		IAgentRecord Record { get; }

		/// <summary>
		/// Raised when the agent is clicked.
		/// </summary>
		event Action<AbstractAnimalAgent, PointerEventData> OnPointerClick;

		/// <summary>
		/// Raised when the pointer moves over the agent.
		/// </summary>
		event Action<AbstractAnimalAgent, PointerEventData> OnPointerMove;

		/// <summary>
		/// Gets the transform of the agent.
		/// </summary>
		Transform Transform { get; }

		/// <summary>
		/// Triggers an animation on the agent animator.
		/// </summary>
		/// <param name="trigger">The name of the trigger.</param>
		/// <param name="index">The optional index.</param>
		void TriggerAnimation(string trigger, int index = -1);

		/// <summary>
		/// Plays a state directly on the agent animator.
		/// </summary>
		/// <param name="name">The name of the state.</param>
		/// <param name="index">The optional index.</param>
		void PlayAnimation(string name, int index = -1);

		/// <summary>
		/// Moves the position of the agent.
		/// </summary>
		/// <param name="position">The new position.</param>
		void MovePosition(Vector3 position);

		/// <summary>
		/// Moves the rotation of the ai controller.
		/// </summary>
		/// <param name="rotation">The new rotation.</param>
		void MoveRotation(Quaternion rotation);
	}
}
