using PetHotel.GameLogic.World.Buildings;
using UnityEngine;
using elbeRo.Statemachine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.World
{
	/// <summary>
	/// Gets the spawnpoint of the bathroom.
	/// </summary>
	[UnityEngine.AddComponentMenu("PetHotel/World/Get Bathroom Spawnpoint")]
	public sealed class GetBathroomSpawnpoint : AbstractAction
	{
		#region Serializable Fields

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

			// Without a bathroom instance, position and rotation keep their previous values.
			if ( Bathroom.Instance )
			{
				Spawnpoint
					spawnpoint = Bathroom.Instance.Spawnpoint;
				// The spawnpoint is stored in the bathroom's local space and converted to world
				// space here.
				position.Value = Bathroom.Instance.transform.TransformPoint( spawnpoint.position );
				// Quaternion products do not commute; the spawnpoint rotation is applied on the
				// left of the bathroom rotation.
				rotation.Value = spawnpoint.rotation * Bathroom.Instance.transform.rotation;
			}
		}

		#endregion
	}
}
