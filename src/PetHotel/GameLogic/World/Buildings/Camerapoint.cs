/*
 * Scene marker for an enclosure camera view that carries a field of view. In edit mode as well as
 * play mode, it turns its own transform every frame to look at a target.
 */
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings
{
	[ExecuteInEditMode]
	[System.Serializable]
	public sealed class Camerapoint : CachedMonoBehaviour
	{
		#region Members
		[SerializeField]
		private Transform				target;
		[SerializeField]
		private Vector3					targetOffset;
		[SerializeField]
		[Range(1, 179)]
		private float					fieldOfView = 60.0f;
		#endregion



		#region Properties
		public float					FieldOfView
		{
			get
			{
				return fieldOfView;
			}
		}
		#endregion



		#region Unity
		protected override void			OnEnable()
		{
			base.OnEnable();
		}
		
		private void					OnDisable()
		{
		}

		private void					Update()
		{
			if (target)
			{
				// Aims from this point at the target's position plus targetOffset, in world space;
				// without a target the rotation is left unchanged.
				cachedTransform.rotation =	Quaternion.LookRotation(target.position + targetOffset - cachedTransform.position);
			}
		}
		#endregion
	}
}
