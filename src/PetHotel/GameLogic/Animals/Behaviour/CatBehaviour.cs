/*
 * Cat behaviour data. CatAgent reads EyesTexture when a controller is assigned and applies it to
 * the eyes.
 */
using UnityEngine;
using elbeRo.Attributes;

namespace PetHotel.GameLogic.Animals.Behaviour
{
	[AddComponentMenu("Cat Behaviour")]
	public sealed class CatBehaviour : AbstractAnimalBehaviour
	{
		[SerializeField]
		[Preview(typeof(Texture))]
		private Texture2D eyesTexture;
		public Texture2D EyesTexture				{ get { return eyesTexture; } }
	}
}
