/*
 * Cat agent that swaps its eye texture for the one in the animal's CatBehaviour when a controller
 * is assigned.
 */
using UnityEngine;
using PetHotel.GameLogic.Agent;
using PetHotel.GameLogic.Animals.Behaviour;

namespace PetHotel.GameLogic.Animals
{
	[AddComponentMenu("PetHotel/GameLogic/Animals/Cat Agent")]
	public sealed class CatAgent : AbstractAnimalAgent
	{
		#region Implementation of CatAgent
		
		[SerializeField]
		private GameObject catEyes;
		private Texture2D eyesTexture;
		public override IAgentController Controller
		{
			get { return base.Controller; }
			set
			{
				base.Controller = value;
				
				// Runs after the base assignment. A missing behaviour or texture keeps the model's
				// current eyes.
				if (Controller != null)
				{
					CatBehaviour c = (Controller.Record as AnimalRecord).Settings.GetBehaviour<CatBehaviour>();
					if (c && c.EyesTexture)
						EyesTexture = c.EyesTexture;
				}
			}
		}
		public Texture2D EyesTexture
		{
			get
			{
				// Reads the texture from the first material of the eyes renderer on first access,
				// when none is cached yet.
				if(!eyesTexture && catEyes)
				{
					Renderer r = catEyes.GetComponent<Renderer>();
					if(r)
					{
						eyesTexture = (Texture2D)r.materials[0].mainTexture;
					}
				}
				return eyesTexture;
			}
			set
			{
				eyesTexture = value;
	
				if(catEyes)
				{
					Renderer renderer = catEyes.GetComponent<Renderer>();
					if(renderer)
					{
						// Renderer.materials gives material instances for this renderer, so only
						// this cat changes. A second material, if present, gets the same texture.
						renderer.materials[0].mainTexture = eyesTexture;
						if(renderer.materials.Length > 1 && renderer.materials[1])
							renderer.materials[1].mainTexture = eyesTexture;
					}
				}
			}
		}
		
		#endregion
	}
}
