/*
 * Adds an eyes texture shared by the chinchilla, hamster and rat behaviours, which derive from
 * this class.
 */
using UnityEngine;
using elbeRo.Attributes;

namespace PetHotel.GameLogic.Animals.Behaviour
{
	public abstract class AbstractRodentBehaviour : AbstractAnimalBehaviour
	{
		#region Links
		
		[SerializeField]
		[Preview(typeof(Texture))]
		private Texture2D eyesTexture;
		
		#endregion

		public Texture2D EyesTexture
		{
			get { return eyesTexture; }
		}
	}
}
