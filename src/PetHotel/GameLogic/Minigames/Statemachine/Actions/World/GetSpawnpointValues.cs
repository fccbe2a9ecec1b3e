using elbeRo.Serialization;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;
using elbeRo.Statemachine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.World
{
	/// <summary>
	/// Gets the spawnpoint values.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/World/Get Spawnpoint Values")]
	public sealed class GetSpawnpointValues : AbstractAction
	{
		#region Serializable Fields

		/// <summary>
		/// The spawnpoint.
		/// </summary>
		[SerializeField]
		private InstanceParameter
			spawnpoint;

		/// <summary>
		/// The position of the spawnpoint.
		/// </summary>
		[SerializeField]
		[Parameter( AllowedType = ParameterAttribute.Type.ParameterReference )]
		private Vector3Parameter
			position;

		/// <summary>
		/// The rotation of the spawnpoint.
		/// </summary>
		[SerializeField]
		[Parameter( AllowedType = ParameterAttribute.Type.ParameterReference )]
		private QuaternionParameter
			rotation;

		#endregion

		#region Statemachine methods

		/// <summary>
		/// Handles the inner OnStateEnter event.
		/// </summary>
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			Spawnpoint
				spawnpointRef = spawnpoint.Value as Spawnpoint;
			// Unity's null check also rejects a destroyed spawnpoint, so the outputs are left
			// unchanged when none is set.
			if ( spawnpointRef )
			{
				// Copied as stored, with no transform to world space, unlike
				// GetBathroomSpawnpoint.
				position.Value = spawnpointRef.position;
				rotation.Value = spawnpointRef.rotation;
			}
		}

		#endregion
	}
}
