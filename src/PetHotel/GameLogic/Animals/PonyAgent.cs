/*
 * Pony agent that takes eye and forelock textures from the animal's PonyBehaviour when a
 * controller is assigned. It writes them onto the eye and forelock renderers. Each texture
 * property caches its value and, if nothing has been set yet, reads it from the renderer on first
 * access.
 */
using UnityEngine;
using PetHotel.GameLogic.Agent;
using PetHotel.GameLogic.Animals.Behaviour;

namespace PetHotel.GameLogic.Animals
{
	[AddComponentMenu("PetHotel/GameLogic/Animals/Pony Agent")]
	public sealed class PonyAgent : AbstractAnimalAgent
	{
		#region Implementation of PonyAgent
		
		[SerializeField]
		private GameObject eyes;
		[SerializeField]
		private GameObject forelock;
		private Texture2D eyesTexture;
		private Texture2D forelockTexture;
		public override IAgentController Controller
		{
			get { return base.Controller; }
			set
			{
				base.Controller = value;
				
				// Each texture is applied only if the behaviour provides it, so a behaviour with
				// only an eyes texture leaves the forelock untouched.
				if (Controller != null)
				{
					PonyBehaviour c = (Controller.Record as AnimalRecord).Settings.GetBehaviour<PonyBehaviour>();
					if (c)
					{
						if (c.EyesTexture)
							EyesTexture = c.EyesTexture;
						if (c.ForelockTexture)
							ForelockTexture = c.ForelockTexture;
					}
				}
			}
		}
		public Texture2D EyesTexture
		{
			get
			{
				if(!eyesTexture && eyes)
				{
					Renderer r = eyes.GetComponent<Renderer>();
					if(r)
					{
						eyesTexture = (Texture2D)r.materials[0].mainTexture;
					}
				}
				return eyesTexture;
			}
			// Setting caches the texture and then pushes it to the renderer at once.
			set
			{
				eyesTexture = value;
				UpdateEyesTexture();
			}
		}
		public Texture2D ForelockTexture
		{
			get
			{
				if(!forelockTexture && forelock)
				{
					Renderer r = forelock.GetComponent<Renderer>();
					if(r)
					{
						forelockTexture = (Texture2D)r.materials[0].mainTexture;
					}
				}
				return forelockTexture;
			}
			set
			{
				forelockTexture = value;
				UpdateForelockTexture();
			}
		}
		
		/// <summary>
		/// Writes to the first material and to a second one when present. materials gives
		/// instances, so other ponies are unaffected.
		/// </summary>
		private void UpdateEyesTexture()
		{
			if(eyes)
			{
				Renderer renderer = eyes.GetComponent<Renderer>();
				if(renderer)
				{
					renderer.materials[0].mainTexture = eyesTexture;
					if(renderer.materials.Length > 1 && renderer.materials[1])
						renderer.materials[1].mainTexture = eyesTexture;
				}
			}
		}
		
		/// <summary>
		/// Same as UpdateEyesTexture, for the forelock renderer. Without a forelock object or its
		/// renderer, nothing happens.
		/// </summary>
		private void UpdateForelockTexture()
		{
			if(forelock)
			{
				Renderer renderer = forelock.GetComponent<Renderer>();
				if(renderer)
				{
					renderer.materials[0].mainTexture = forelockTexture;
					if(renderer.materials.Length > 1 && renderer.materials[1])
						renderer.materials[1].mainTexture = forelockTexture;
				}
			}
		}
		
		#endregion
	}
}
