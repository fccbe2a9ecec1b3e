/*
 * Saved unlock state for one AnimalSettings asset. The constructor copies the asset's Unlocked
 * default once, and after that the record's flag changes apart from the asset.
 */
using System;
using System.Runtime.Serialization;
using elbeRo.Database;
using elbeRo.Serialization;
using UnityEngine;

namespace PetHotel.GameLogic.Animals
{
	[Serializable]
	[DataContract]
	public sealed class AnimalSettingsRecord : SerializedUnique
	{
		[SerializeField]
		[DataMember]
		private AssetRef<AnimalSettings> animalSettings;
		[SerializeField]
		[DataMember]
		private bool unlocked;
		[IgnoreDataMember]
		public AnimalSettings Settings
		{
			get
			{
				return animalSettings;
			}
		}
		[IgnoreDataMember]
		public bool Unlocked
		{
			get
			{
				return unlocked;
			}
			set
			{
				unlocked = value;
			}
		}
		public AnimalSettingsRecord(AnimalSettings animalSettings)
		{
			this.animalSettings = animalSettings;
			Unlocked = animalSettings.Unlocked;
		}
	}
}
