/*
 * Serializable record of one animal: its name key, settings asset, gender, attributes, and links
 * to its enclosure, mission and spawnpoint. These survive saving, but the runtime controller does
 * not. AnimalManager binds a controller to the record, and calls that act on the live animal, such
 * as GiveTreat, pass through to it only while one is bound. Satisfaction changes go through
 * AddRemoveSatisfaction, which keeps the value between 1 and 4 and announces each change on the
 * event system.
 */
using System;
using System.Runtime.Serialization;
using elbeRo.Database;
using elbeRo.Serialization;
using PetHotel.Database;
using PetHotel.Events.Animals;
using PetHotel.GameLogic.Agent;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Animals
{
	[Serializable]
	[DataContract]
	public sealed class AnimalRecord : AbstractAgentRecord
	{
		[field: NonSerialized]
		public event Action<AnimalRecord, int> OnHappinessChanged;
		[SerializeField]
		[DataMember]
		private AnimalAttributes attributes;
		[SerializeField]
		[DataMember]
		private string name;
		[SerializeField]
		[DataMember]
		private AssetRef<AnimalSettings> animalSettings;
		/// <summary>
		/// GUID of a spawnpoint inside the enclosure. It is resolved through the enclosure each
		/// time Spawnpoint is read.
		/// </summary>
		[SerializeField]
		[DataMember]
		private string spawnpointId;
		[SerializeField]
		[DataMember]
		private EnclosureRecordRef enclosure = new EnclosureRecordRef();
		[SerializeField]
		[DataMember]
		private MissionRecordRef mission = new MissionRecordRef();
		[SerializeField]
		[DataMember]
		private Gender gender;
		/// <summary>
		/// Runtime only and excluded from both serializers, so a loaded record starts without a
		/// controller.
		/// </summary>
		[NonSerialized]
		[IgnoreDataMember]
		private AnimalController controller;
		[IgnoreDataMember]
		public int Satisfaction
		{
			get
			{
				return Attributes.satisfaction;
			}
		}
		[IgnoreDataMember]
		public AnimalAttributes Attributes
		{
			get
			{
				return attributes;
			}
		}
		[IgnoreDataMember]
		public AnimalSettings Settings
		{
			get
			{
				return animalSettings;
			}
		}
		[IgnoreDataMember]
		public Gender Gender
		{
			get
			{
				return gender;
			}
		}
		[IgnoreDataMember]
		public string RawName
		{
			get
			{
				return name;
			}
		}
		[IgnoreDataMember]
		public override IAgentController Controller
		{
			get
			{
				return controller;
			}
			// Anything that is not an AnimalController is stored as null.
			set
			{
				controller = (value as AnimalController);
			}
		}
		[IgnoreDataMember]
		public override IAgent Agent
		{
			get
			{
				if (controller)
				{
					return controller.Agent;
				}
				return null;
			}
		}
		[IgnoreDataMember]
		public EnclosureRecord Enclosure
		{
			get
			{
				return enclosure.Record;
			}
			set
			{
				enclosure.Record = value;
			}
		}
		[IgnoreDataMember]
		public MissionRecord Mission
		{
			get
			{
				return mission.Record;
			}
			set
			{
				mission.Record = value;
			}
		}
		[IgnoreDataMember]
		public AnimalController AnimalController
		{
			get
			{
				return Controller as AnimalController;
			}
		}
		[IgnoreDataMember]
		public Spawnpoint Spawnpoint
		{
			get
			{
				// Returns null when there is no enclosure record or its enclosure object is
				// absent.
				EnclosureRecord enclosure = Enclosure;
				if (enclosure != null && enclosure && enclosure.Enclosure)
				{
					return enclosure.Enclosure.GetSpawnpointByGuid(spawnpointId);
				}
				return null;
			}
			// Only the GUID is stored; assigning null clears the link.
			set
			{
				spawnpointId = ((value == null) ? null : value.Guid);
			}
		}
		public AnimalRecord(AnimalSettings animalSettings, string name, Gender gender, AnimalAttributes attributes)
		{
			this.animalSettings = animalSettings;
			this.name = name;
			this.gender = gender;
			// A null argument gives default attributes. Otherwise the record keeps the result of
			// Clone() rather than the caller's instance.
			this.attributes = ((attributes == null) ? new AnimalAttributes() : attributes.Clone());
		}
		[OnDeserialized]
		private void OnDeserialized(StreamingContext sc)
		{
		}
		public string GetLocalizedName()
		{
			return Localizer.Get(name);
		}
		public void GiveTreat(ItemRecord treatItem)
		{
			if (AnimalController)
			{
				AnimalController.GiveTreat(treatItem);
			}
		}
		public bool AddRemoveSatisfaction(int points)
		{
			bool result = false;
			// The change applies only if the result stays within 1 to 4. Satisfaction 3 with +2
			// gives 5, so nothing changes and false is returned.
			if (attributes.satisfaction + points <= 4 && attributes.satisfaction + points >= 1)
			{
				attributes.satisfaction = Mathf.Clamp(attributes.satisfaction + points, 1, 4);
				Singleton<EventSystem>.Instance.SendEvent(delegate(SatisfactionChangedEvent @event)
				{
					@event.Animal = this;
				});
				result = true;
			}
			// The controller hears about every attempt, rejected ones included, along with whether
			// it took effect.
			if (AnimalController)
			{
				AnimalController.OnAddRemoveSatisfaction(points, result);
			}
			return result;
		}
		public void OnDayCycled()
		{
		}
	}
}
