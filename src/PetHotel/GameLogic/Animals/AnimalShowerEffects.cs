/*
 * Plays and stops foam and wet particle effects on an animal, one body collider at a time. Each
 * EffectMapping pairs a collider with its two particle systems. PlayEffect and StopEffect find the
 * mapping for each collider passed in and act on the system for the requested type. Colliders with
 * no mapping are ignored.
 */
using UnityEngine;
using elbeRo.Extensions;

namespace PetHotel.GameLogic.Animals
{
	[AddComponentMenu("DogHotel3D/GameLogic/Animals/Animal Shower Effects")]
	public class AnimalShowerEffects : CachedMonoBehaviour
	{
		public enum Type
		{
			Foam,
			Wet,
		}

		[System.Serializable]
		public class EffectMapping
		{
			public Collider collider;
			public ParticleSystem foamEffect;
			public ParticleSystem wetEffect;
		}

		[SerializeField]
		private GameObject foamEffect;
		[SerializeField]
		private GameObject wetEffect;

		[SerializeField, HideInInspector]
		private EffectMapping[] effectsMapping;

		/// <summary>
		/// Filled in Awake with every child collider, inactive ones included; empty until then.
		/// </summary>
		private Collider[] colliders = new Collider[0];
		public Collider[] Collider						{ get { return colliders; } }

		protected override void Awake()
		{
			base.Awake();

			colliders = GetComponentsInChildren<Collider>(true);
		}

		// Use this to show the animal's effect (foam, wet)
		public void PlayEffect(Type type, params Collider[] colliders)
		{
			// The colliders parameter hides the field of the same name, so only the passed
			// colliders are processed.
			int length = colliders.Length;
			for(int i = 0; i < length; ++i)
			{
				Collider collider = colliders[i];
				EffectMapping mapping = GetMapping(collider);
				if(mapping != null)
				{
					switch(type)
					{
					case Type.Foam:
						if (mapping.foamEffect)
						{
							mapping.foamEffect.Play(true);
							mapping.foamEffect.EnableEmission(true);
						}
						break;
					case Type.Wet:
						if (mapping.wetEffect)
						{
							mapping.wetEffect.Play(true);
							mapping.wetEffect.EnableEmission(true);
						}
	
                        break;
					}
				}
			}
		}

		// Use this to remove the effects (foam, wet)
		public void StopEffect(Type type, bool immediately, params Collider[] colliders)
		{
			int length = colliders.Length;
			for(int i = 0; i < length; ++i)
			{
				Collider collider = colliders[i];
				EffectMapping mapping = GetMapping(collider);
				if(mapping != null)
				{ 
					ParticleSystem particleSystem = null;
	
					switch(type)
					{
					case Type.Foam:
						particleSystem = mapping.foamEffect;
						break;
					case Type.Wet:
						particleSystem = mapping.wetEffect;
						break;
					}
	
					if(particleSystem)
					{
						// An immediate stop also clears live particles. Otherwise emission is only
						// turned off, and existing particles finish their lifetime.
						if(immediately)
						{
							particleSystem.Stop(true);
							particleSystem.Clear(true);
						}
						else
						{
							particleSystem.EnableEmission(false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Linear search that returns the first mapping for the collider, or null.
		/// </summary>
		private EffectMapping GetMapping(Collider collider)
		{
			int length = effectsMapping.Length;
			for(int i = 0; i < length; ++i)
			{
				EffectMapping mapping = effectsMapping[i];
				if(mapping.collider == collider)
					return mapping;
			}
			return null;
		}
	}
}
