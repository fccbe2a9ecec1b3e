/*
 * Keeps the list of live animal controllers and runs their lifecycle. Initialize spawns each saved
 * animal whose enclosure has a controller. SpawnAnimal instantiates the settings' model and binds
 * a new AnimalController to the record. DestroyAnimal and Shutdown tear animals down again. The
 * list lives on the singleton instance, so every static method works on that shared state.
 */
using System;
using System.Collections.Generic;
using elbeRo.Extensions;
using PetHotel.Database;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Animals
{
	public sealed class AnimalManager : Singleton<AnimalManager>
	{
		private List<AnimalController> animals = new List<AnimalController>();
		public static void Initialize(IPlayer player)
		{
			PlayerRecord record = player.Record;
			foreach (AnimalRecord animalRecord in record.Animals)
			{
				EnclosureRecord enclosure = animalRecord.Enclosure;
				if (enclosure && enclosure.Controller)
				{
					SpawnAnimal(enclosure.Controller, animalRecord, animalRecord.Spawnpoint);
				}
			}
		}
		public static void Shutdown()
		{
			// Each pass removes the element at index 0 through DestroyAnimal, so the loop ends:
			// three animals take three passes.
			while (Singleton<AnimalManager>.Instance.animals.Count > 0)
			{
				DestroyAnimal(Singleton<AnimalManager>.Instance.animals[0]);
			}
		}
		/// <summary>
		/// Returns null and logs an error when the record is already bound, leaving the existing
		/// controller in place.
		/// </summary>
		private static AnimalController CreateController(AnimalRecord record, AbstractAnimalAgent agent)
		{
			AnimalController animalController = null;
			if (record.Controller == null)
			{
				animalController = new AnimalController(record, agent);
				record.Controller = animalController;
			}
			else
			{
				UnityEngine.Debug.LogError("The animal already has a controller attached.");
			}
			return animalController;
		}
		public static AnimalController SpawnAnimal(AnimalRecord animalRecord, Transform parent = null, Vector3? worldPosition = null, Quaternion? worldRotation = null)
		{
			AnimalController animalController = null;
			if (animalRecord.Controller == null && animalRecord.Settings && animalRecord.Settings.Model)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(animalRecord.Settings.Model);
				// The parent is set before the position and rotation, and both are world values.
				// Missing values fall back to the origin and identity.
				gameObject.transform.parent = parent;
				gameObject.transform.position = ((!worldPosition.HasValue) ? Vector3.zero : worldPosition.Value);
				gameObject.transform.rotation = ((!worldRotation.HasValue) ? Quaternion.identity : worldRotation.Value);
				AbstractAnimalAgent component = gameObject.GetComponent<AbstractAnimalAgent>();
				animalController = CreateController(animalRecord, component);
				if (animalController)
				{
					Singleton<AnimalManager>.Instance.animals.Add(animalController);
				}
			}
			return animalController;
		}
		public static AnimalController SpawnAnimal(EnclosureController enclosureController, AnimalRecord animalRecord, Spawnpoint spawnpoint)
		{
			Enclosure enclosure = enclosureController.Enclosure;
			Transform transform = enclosure.transform;
			Transform parent = enclosure.transform;
			// The spawnpoint's position and rotation are relative to the enclosure, so both are
			// turned into world space before the general overload applies them.
			Vector3? worldPosition = transform.TransformPoint(spawnpoint.position);
			Quaternion? worldRotation = enclosure.transform.rotation * spawnpoint.rotation;
			return SpawnAnimal(animalRecord, parent, worldPosition, worldRotation);
		}
		public static bool DestroyAnimal(AnimalController animalController)
		{
			// Removal runs first, so the controller is disposed before its GameObject is
			// destroyed. The object is destroyed even if the controller was not listed; the result
			// reports only the removal.
			bool result = RemoveAnimal(animalController);
			animalController.AnimalAgent.cachedGameObject.Destroy();
			return result;
		}
		public static bool RemoveAnimal(AnimalController animalController)
		{
			bool result = false;
			// Dispose only follows a successful removal, so a second call for the same controller
			// returns false and does not dispose again.
			if (Singleton<AnimalManager>.Instance.animals.Remove(animalController))
			{
				animalController.Dispose();
				result = true;
			}
			return result;
		}
		public static void OnDayCycled()
		{
		}
	}
}
