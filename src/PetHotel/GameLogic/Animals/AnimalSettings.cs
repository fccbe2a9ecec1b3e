/*
 * Asset describing one kind of animal: its type, portrait, model prefab, optional custom minigame,
 * whether it starts unlocked, whether it is unique, and a list of behaviour assets. AnimalManager
 * instantiates Model when spawning, and agents query the behaviour list through GetBehaviour for
 * type-specific textures. Static helpers build localization keys for animal names and type labels.
 */
using System;
using System.Collections.Generic;
using elbeRo.Attributes;
using elbeRo.Database;
using PetHotel.GameLogic.Agent;
using PetHotel.GameLogic.Minigames;
using UnityEngine;

namespace PetHotel.GameLogic.Animals
{
	public sealed class AnimalSettings : IdAsset
	{
		[SerializeField]
		private bool unique;
		[SerializeField]
		private AnimalType type = AnimalType.Hamster;
		[SerializeField]
		[Preview(typeof(Sprite))]
		private Sprite portraitImage;
		[Header("Model")]
		[SerializeField]
		private GameObject model;
		/// <summary>
		/// Hidden in the inspector. It may hold null entries, which every lookup skips.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		private List<Behaviour.AbstractAnimalBehaviour> behaviours;
		[SerializeField]
		private MinigameSettings customMinigame;
		[SerializeField]
		private bool unlocked = true;
		public bool Unique
		{
			get
			{
				return unique;
			}
		}
		public Sprite PortraitImage
		{
			get
			{
				return portraitImage;
			}
		}
		public GameObject Model
		{
			get
			{
				return model;
			}
		}
		public AnimalType Type
		{
			get
			{
				return type;
			}
		}
		public MinigameSettings CustomMinigame
		{
			get
			{
				return customMinigame;
			}
		}
		public bool Unlocked
		{
			get
			{
				return unlocked;
			}
		}
		private void OnEnable()
		{
			// Makes sure the list exists, since the lookups below use it without a null check.
			if (behaviours == null)
			{
				behaviours = new List<Behaviour.AbstractAnimalBehaviour>();
			}
		}
		public static string GetRandomAnimalName(AnimalType animalType, Gender gender)
		{
			// For AnimalType.Dog the key is "Animal.Name.Dog." followed by the gender's enum name.
			// Localizer picks one ID under that key.
			string key = string.Format("Animal.Name.{0}.{1}", animalType, gender);
			return Localizer.GetRandomLocaID(key);
		}
		/// <summary>
		/// Returns the first entry, in list order, whose type is T or derives from it. Returns null
		/// when none matches.
		/// </summary>
		public T GetBehaviour<T>() where T : Behaviour.AbstractAnimalBehaviour
		{
			int i = 0;
			for (int count = behaviours.Count; i < count; i++)
			{
				Behaviour.AbstractAnimalBehaviour abstractAnimalBehaviour = behaviours[i];
				if (abstractAnimalBehaviour && typeof(T).IsAssignableFrom(abstractAnimalBehaviour.GetType()))
				{
					return abstractAnimalBehaviour as T;
				}
			}
			return null;
		}
		public Behaviour.AbstractAnimalBehaviour GetBehaviour(Type type)
		{
			int i = 0;
			for (int count = behaviours.Count; i < count; i++)
			{
				Behaviour.AbstractAnimalBehaviour abstractAnimalBehaviour = behaviours[i];
				if (abstractAnimalBehaviour && type.IsAssignableFrom(abstractAnimalBehaviour.GetType()))
				{
					return abstractAnimalBehaviour;
				}
			}
			return null;
		}
		/// <summary>
		/// Appends matches to the caller's list without clearing it first.
		/// </summary>
		public void GetBehaviours<T>(IList<T> results) where T : Behaviour.AbstractAnimalBehaviour
		{
			int i = 0;
			for (int count = behaviours.Count; i < count; i++)
			{
				Behaviour.AbstractAnimalBehaviour abstractAnimalBehaviour = behaviours[i];
				if (abstractAnimalBehaviour && abstractAnimalBehaviour is T)
				{
					results.Add(abstractAnimalBehaviour as T);
				}
			}
		}
		public void GetBehaviours(IList<Behaviour.AbstractAnimalBehaviour> results, Type type)
		{
			int i = 0;
			for (int count = behaviours.Count; i < count; i++)
			{
				Behaviour.AbstractAnimalBehaviour abstractAnimalBehaviour = behaviours[i];
				if (abstractAnimalBehaviour && type.IsAssignableFrom(abstractAnimalBehaviour.GetType()))
				{
					results.Add(abstractAnimalBehaviour);
				}
			}
		}
		/// <summary>
		/// ToArray returns a new array, so changing it leaves the stored list alone.
		/// </summary>
		public Behaviour.AbstractAnimalBehaviour[] GetBehaviours()
		{
			return behaviours.ToArray();
		}
		public int GetBehaviourCount()
		{
			return behaviours.Count;
		}
		public static string GetAnimalTypeLocaId(AnimalType animalType)
		{
			switch (animalType)
			{
			case AnimalType.Cat:
				return "PetType.Name.Cat";
			case AnimalType.Chinchilla:
				return "PetType.Name.Chinchilla";
			case AnimalType.Dog:
				return "PetType.Name.Dog";
			case AnimalType.Hamster:
				return "PetType.Name.Hamster";
			case AnimalType.Pony:
				return "PetType.Name.Pony";
			case AnimalType.Rat:
				return "PetType.Name.Rat";
			// Types without a case here get null rather than a key.
			default:
				return null;
			}
		}
	}
}
