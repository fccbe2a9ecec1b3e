/*
 * Base asset for the behaviour data of each animal type. It holds a back reference to its
 * AnimalSettings and a main texture. OnEnable hides the asset from the hierarchy, so overrides
 * should call base.
 */
using elbeRo.Attributes;
using UnityEngine;

namespace PetHotel.GameLogic.Animals.Behaviour
{
	[DisallowMultipleComponent(typeof(AbstractAnimalBehaviour))]
	public abstract class AbstractAnimalBehaviour : ScriptableObject
	{
		[SerializeField]
		[HideInInspector]
		private AnimalSettings animalSettings;
		[SerializeField]
		[Preview(typeof(Texture))]
		private Texture2D mainTexture;

		public AnimalSettings AgentSettings
		{
			get { return animalSettings; }
		}

		public Texture2D MainTexture
		{
			get { return mainTexture; }
		}

		protected virtual void OnEnable()
		{
			hideFlags = HideFlags.HideInHierarchy;
		}
	}
}
