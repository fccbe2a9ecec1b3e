/*
 * Drag target inside an enclosure that reports the enclosure drag type and shows a pooled
 * highlight effect on request.
 */
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings
{
	public class Dirt : CachedMonoBehaviour, IEnclosureDragTarget
	{
		#region Members
		[SerializeField]
		[Header("Highlight")]
		private GameObject			highlightFX;
		[SerializeField]
		private Vector3				highlightOffset;
		
		private GameObject			highlightInstance = null;
		#endregion



		#region Properties
		public DragTargetType		DragTarget
		{
			get
			{
				return DragTargetType.Enclosure;
			}
		}
		#endregion



		#region Logic
		public void					ShowHighlight(bool show)
		{
			if (show)
			{
				if (highlightFX)
				{
					// The effect is parented to this transform at its position plus
					// highlightOffset, and the instance is kept so that hiding can return it to
					// the pool.
					highlightInstance = GameObjectPool.Instantiate(highlightFX, cachedTransform, cachedTransform.position + highlightOffset);
				}
			}
			else if (highlightInstance)
			{
				GameObjectPool.ReturnToPool(highlightInstance);
				
				highlightInstance = null;
			}
		}
		#endregion
	}
}
