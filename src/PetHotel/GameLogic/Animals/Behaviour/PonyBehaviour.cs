/*
 * Pony behaviour data with eyes and forelock textures. PonyAgent applies each one that is set when
 * a controller is assigned to it.
 */
using UnityEngine;
using elbeRo.Attributes;

namespace PetHotel.GameLogic.Animals.Behaviour
{
	[AddComponentMenu("Pony Behaviour")]
	public sealed class PonyBehaviour : AbstractAnimalBehaviour
	{
		#region Links
		
		[SerializeField]
		[Preview(typeof(Texture))]
		private Texture2D eyesTexture;
		public Texture2D EyesTexture			{ get { return eyesTexture; } }

		[SerializeField]
		[Preview(typeof(Texture))]
		private Texture2D forelockTexture;
		public Texture2D ForelockTexture		{ get { return forelockTexture; } }
		
		#endregion
	}
}
