/*
 * Saved state of one accepted mission: its settings, owners, animals, enclosure, duration, day
 * counter and bonus multiplier. Fields carry both Unity and DataContract serialization attributes
 * while the public properties are excluded, so only the fields are persisted. The day counter
 * drives DaysLeft and CanFinish, and the average animal satisfaction feeds the debriefing text and
 * the reward.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using elbeRo.Serialization;
using elbeRo.Database;
using PetHotel.Database;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Owner;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Missions
{
	[Serializable]
	[DataContract]
	public sealed class MissionRecord : SerializedUnique
	{
		[SerializeField]
		[DataMember]
		AssetRef<MissionSettings> missionSettings;

		[IgnoreDataMember]
		public MissionSettings Settings { get { return missionSettings; } }

		[SerializeField]
		[DataMember]
		OwnerRecord owner;

		[SerializeField]
		[DataMember]
		OwnerRecord newOwner;

		[SerializeField]
		[DataMember]
		int duration;

		[IgnoreDataMember]
		public int Duration { get { return duration; } }
		[IgnoreDataMember]
		public OwnerRecord NewOwner { get { return newOwner; } }
		[IgnoreDataMember]
		public OwnerRecord Owner { get { return owner; } }

		[SerializeField]
		[DataMember]
		List<AnimalRecordRef> animals = new List<AnimalRecordRef>();

		[SerializeField]
		[DataMember]
		EnclosureRecordRef enclosure = new EnclosureRecordRef();

		[IgnoreDataMember]
		public EnclosureRecord Enclosure { get { return enclosure.Record; } set { enclosure.Record = value; } }

		[SerializeField]
		[DataMember]
		int currentDay = 1;

		/// <summary>
		/// currentDay starts at 1, so a 3-day mission has 2 days left at first and 0 after two
		/// OnDayCycled calls; the result never drops below zero.
		/// </summary>
		[IgnoreDataMember]
		public int DaysLeft { get { return Mathf.Max(duration - currentDay, 0); } }
		[IgnoreDataMember]
		public int CurrentDay { get { return currentDay; } set { currentDay = value; } }

		/// <summary>
		/// Integer mean of the animals' satisfaction, truncated: 70 and 85 give 155 / 2 = 77.
		/// </summary>
		[IgnoreDataMember]
		public int AverageSatisfaction
		{
			get
			{
				int cumulatedSatisfaction = 0;

				for (int i = 0; i < animals.Count; i++)
					cumulatedSatisfaction += animals[i].Record.Satisfaction;

				return cumulatedSatisfaction / animals.Count;
			}
		}

		[IgnoreDataMember]
		public List<AnimalRecordRef> Animals { get { return animals; } }

		[SerializeField]
		[DataMember]
		float bonusMultiplier = 1;

		[IgnoreDataMember]
		public float BonusMultiplier { get { return bonusMultiplier; } set { bonusMultiplier = value; } }

		#region Constructor

		/// <summary>
		/// Animals go through AddAnimal, so duplicates are dropped; newOwner may be null and
		/// duration defaults to 0.
		/// </summary>
		public MissionRecord(MissionSettings missionSettings, EnclosureRecord enclosureRecord, List<AnimalRecord> animalRecords, OwnerRecord owner, OwnerRecord newOwner = null, int duration = 0)
		{
			this.missionSettings = missionSettings;
			this.owner = owner;
			this.newOwner = newOwner;

			for (int i = 0; i < animalRecords.Count; i++)
				this.AddAnimal(animalRecords[i]);

			this.Enclosure = enclosureRecord;

			this.duration = duration;
		}

		#endregion

		#region DataSerialization

		#pragma warning disable 169, 414

		[OnDeserialized]
		void OnDeserialized(StreamingContext sc)
		{
		}

		#pragma warning restore

		#endregion

		/// <summary>
		/// Fills the placeholders of the briefing text. PETTYPE comes from the first animal only,
		/// and the unit reads Day for a duration of 1 or less and Days otherwise, for example 3
		/// Days.
		/// </summary>
		public string GetLocalizedBriefing()
		{
			string briefing = Localizer.Get(Settings.Briefing);
			briefing = briefing.Substitute("PETNAME", GetLocalizedAnimalNames());
			briefing = briefing.Substitute("PETTYPE", Localizer.Get(animals[0].Record.Settings.Type.ToString()));
			briefing = briefing.Substitute("OWNERNAME", Localizer.Get(this.Owner.Name));
			briefing = briefing.Substitute("DURATION", duration + " " + Localizer.Get(duration <= 1 ? "Day" : "Days"));
			briefing = briefing.Substitute("NEWOWNERNAME", Localizer.Get(this.NewOwner.Name));
			return briefing;
		}

		public string GetLocalizedDebriefing()
		{
			// The debriefing text is chosen by the average satisfaction and, unlike the briefing,
			// fills no PETTYPE placeholder.
			string debriefing = Localizer.Get(Settings.GetDebriefingLocaId(AverageSatisfaction));
			debriefing = debriefing.Substitute("PETNAME", GetLocalizedAnimalNames());
			debriefing = debriefing.Substitute("OWNERNAME", Localizer.Get(this.Owner.Name));
			debriefing = debriefing.Substitute("DURATION", duration + " " + Localizer.Get(duration <= 1 ? "Day" : "Days"));
			debriefing = debriefing.Substitute("NEWOWNERNAME", Localizer.Get(this.NewOwner.Name));
			return debriefing;
		}

		/// <summary>
		/// A single animal returns its own name; otherwise a template keyed by the count is filled.
		/// For example, three animals load PetNames3 and fill PETNAME0 to PETNAME2.
		/// </summary>
		public string GetLocalizedAnimalNames()
		{
			if (animals.Count == 1)
				return animals[0].Record.GetLocalizedName();

			string localiziedAnimalNames = Localizer.Get("PetNames" + animals.Count);
			for (int i = 0; i < animals.Count; i++)
				localiziedAnimalNames = localiziedAnimalNames.Substitute("PETNAME" + i, animals[i].Record.GetLocalizedName());

			return localiziedAnimalNames;
		}
		
		public MissionFinishError CanFinish()
		{
			MissionFinishError returnCode = MissionFinishError.None;

			// A mission may finish only once no days are left; any other case sets the
			// StillDaysLeft flag.
			if (DaysLeft > 0)
				returnCode |= MissionFinishError.StillDaysLeft;

			return returnCode;
		}

		public void OnDayCycled()
		{
			CurrentDay++;
		}

		#region Animals

		/// <summary>
		/// Duplicates are detected by record reference; returns false without adding when the
		/// record is already present.
		/// </summary>
		public bool AddAnimal(AnimalRecord animalRecord)
		{
			if (animals.Find((a) => a.Record == animalRecord) != null)
				return false;

			animals.Add(new AnimalRecordRef(animalRecord));
			return true;
		}

		public bool RemoveAnimal(AnimalRecord animalRecord)
		{
			AnimalRecordRef animalRecordRef = animals.Find((a) => a.Record == animalRecord);
			return animalRecordRef != null ? animals.Remove(animalRecordRef) : false;
		}

		/// <summary>
		/// Out-of-range indexes give null instead of throwing.
		/// </summary>
		public AnimalRecord GetAnimal(int index)
		{
			return (index >= 0 && index < animals.Count) ? (AnimalRecord)animals[index] : null;
		}

		public void ForEachAnimal(AnimalDelegate callback)
		{
			// Iterates over a copy, so the callback may add or remove animals without disturbing
			// the loop.
			var animalRefArray = new AnimalRecordRef[animals.Count];
			animals.CopyTo(animalRefArray, 0);

			int count = animalRefArray.Length;
			for(int i = 0; i < count; i++)
				callback(animalRefArray[i]);
		}
		public delegate void AnimalDelegate(AnimalRecord animalRecord);

		#endregion

		/// <summary>
		/// Pays Duration times RewardPerDay plus either the satisfaction-based default reward or
		/// the mission's own credits, times the bonus multiplier, floored. With 3 days at 10 per
		/// day, a special reward of 20 and a multiplier of 1.5, the result is floor((30 + 20) ×
		/// 1.5) = 75. A multiplier of 0 or less counts as 1.
		/// </summary>
		public int GetReward()
		{
			int missionReward = (Duration * GameSettings.RewardPerDay);
			int specialReward = Settings.UseDefaultReward ? GameSettings.GetReward(AverageSatisfaction) : Settings.RewardCredits;
			float multiplier = BonusMultiplier > 0 ? BonusMultiplier : 1;

			return Mathf.FloorToInt((missionReward + specialReward) * multiplier);
		}
	}
}
