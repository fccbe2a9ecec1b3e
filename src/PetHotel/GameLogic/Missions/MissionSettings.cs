/*
 * Describes one mission template as an asset and turns its settings into concrete owners, owner
 * names, debriefing keys and animals when a mission is built. GetOwner and GetNewOwner both
 * resolve an OwnerSetup through GetOwnerBySetup, which either picks at random from the
 * OwnerSettings database or returns a fixed owner. GetNewOwner and GetNewOwnerName take the
 * results of GetOwner and GetOwnerName, so the initial owner is resolved first. When useNewOwner
 * is off, both simply hand those results back. Flag fields default to (-1), which sets every bit,
 * so a mask test against any non-zero value matches.
 */
namespace PetHotel.GameLogic.Missions {
    using elbeRo;
    using elbeRo.Database;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Animals;
    using Owner;
    using Player;

    public sealed class MissionSettings : IdAsset {
        /// <summary>
        /// One way of choosing an owner: either a fixed asset, or a random pick filtered by the
        /// type and gender masks below.
        /// </summary>
        [Serializable]
        public class OwnerSetup {
            [SerializeField]
            public bool random = false;

            [SerializeField]
            [HideIf("random", true)]
            public OwnerSettings owner = null;

            /// <summary>
            /// (OwnerType)(-1) sets all bits, so (type &amp; o.OwnerType) != 0 holds for any owner
            /// whose type is non-zero.
            /// </summary>
            [SerializeField]
            [EnumFlagMask(order = 1)]
            public OwnerType type = (OwnerType)(-1);

            /// <summary>
            /// This mask is skipped when type equals exactly OwnerType.Family. A mask that combines
            /// Family with other flags still filters by gender.
            /// </summary>
            [SerializeField]
            [EnumFlagMask]
            public Agent.Gender gender = (Agent.Gender)(-1);

            /// <summary>
            /// When true, GetOwnerName and GetNewOwnerName return a random localization id for the
            /// owner's type and gender instead of the owner's fixed name.
            /// </summary>
            [SerializeField]
            public bool randomName = true;
        }

        [SerializeField]
        private bool unique = false;

        [Header("Basic Settings", order = 0)]
        [LocalizedString(order = 1)]
        [SerializeField]
        private string briefing;

        [EnumFlagMask]
        [SerializeField]
        private AnimalType animalType = AnimalType.None;

        [SerializeField]
        [HideIf("randomAnimal", true)]
        private AnimalSettings animal = null;

        [LocalizedString]
        [SerializeField]
        private string animalName = null;

        [Header("Owner Settings")]

        [SerializeField]
        private OwnerSetup ownerSetup = null;

        /// <summary>
        /// When false, newOwnerSetup is not used: GetNewOwner and GetNewOwnerName return the
        /// initial owner and name passed to them.
        /// </summary>
        [Tooltip("If the target owner should differ from the initial owner, enable this option.")]
        [SerializeField]
        private bool useNewOwner = false;

        [HideIf("useNewOwner", false)]
        [SerializeField]
        private OwnerSetup newOwnerSetup = null;

        [SerializeField]
        private bool useDefaultDebriefing = true;

        /// <summary>
        /// Entries are indexed by satisfaction - 1, as the default table; the last entry also covers
        /// any higher satisfaction value.
        /// </summary>
        [VerifyContiguous]
        [HideIf("useDefaultDebriefing", true)]
        [SerializeField]
        private string[] debriefing = new string[] { 
            "Debriefing01",
            "Debriefing02",
            "Debriefing03",
            "Debriefing04"
        };

        [SerializeField]
        private bool canBeSkipped = true;

        /// <summary>
        /// The default of 1 to 5 is the full range allowed by the attribute.
        /// </summary>
        [MinMaxRange(1.0f, 5.0f)]
        [SerializeField]
        private MinMaxInt duration = new MinMaxInt(1, 5);

        #region animal representation
        [Header("Animal Settings")]

        [EnumFlagMask]
        [SerializeField]
        private Agent.Gender gender = (Agent.Gender)(-1);

        [MinMaxRange(1.0f, 3.0f)]
        [SerializeField]
        private MinMaxInt numAnimals = new MinMaxInt(1, 1);

        /// <summary>
        /// The default of 1 to 4 matches the four default debriefing entries: satisfaction 1 reads
        /// index 0, and satisfaction 4 reads index 3.
        /// </summary>
        [MinMaxRange(1.0f, 4.0f)]
        [SerializeField]
        private MinMaxInt satisfaction = new MinMaxInt(1, 4);

        /// <summary>
        /// When true, GetRandomAnimal filters the database. When false, it returns the fixed animal
        /// field.
        /// </summary>
        [Tooltip("Enable this option if the animal should be randomly chosen.")]
        [SerializeField]
        private bool randomAnimal = true;

        [Tooltip("Enable this option if the animal should get a specific name.")]
        [SerializeField]
        private bool randomAnimalName = true;
        #endregion

        [Header("Reward Settings")]
        [Tooltip("If this mission should use a custom reward, enable this option.")]
        [SerializeField]
        private bool useDefaultReward = true;

        /// <summary>
        /// Read by callers through RewardCredits; UseDefaultReward tells whether this value
        /// applies.
        /// </summary>
        [HideIf("useDefaultReward", true)]
        [SerializeField]
        private int rewardCredits = 100;

        public string Briefing {
            get { return briefing; }
        }

        public Agent.Gender Gender {
            get { return gender; }
        }

        public AnimalType AnimalType {
            get { return animalType; }
        }

        public bool RandomAnimal {
            get { return randomAnimal; }
        }

        public AnimalSettings Animal {
            get { return animal; }
        }

        public bool RandomAnimalName {
            get { return randomAnimalName; }
        }

        public string AnimalName {
            get { return animalName; }
        }

        public bool UseDefaultReward {
            get { return useDefaultReward; }
        }

        public int RewardCredits {
            get { return rewardCredits; }
        }

        public bool CanBeSkipped {
            get { return canBeSkipped; }
        }

        public bool Unique {
            get { return unique; }
        }

        public MinMaxInt Satisfaction {
            get { return satisfaction; }
        }

        public MinMaxInt Duration {
            get { return duration; }
        }

        public MinMaxInt NumAnimals {
            get { return numAnimals; }
        }

        /// <summary>
        /// With a custom list, satisfaction 6 and a length of 4 picks index 3; a satisfaction below
        /// 1 is not clamped.
        /// </summary>
        public string GetDebriefingLocaId(int satisfaction) {
            // With the default table, the choice is left to GameSettings.GetDebriefing. Only the
            // custom array uses the clamped index.
            return !useDefaultDebriefing ? debriefing[Mathf.Min(satisfaction - 1, debriefing.Length - 1)] : GameSettings.GetDebriefing(satisfaction);
        }

        /// <summary>
        /// Random setups keep owners whose type overlaps the mask. For type Family the gender mask
        /// is not checked, so a Family owner of any gender qualifies. If no owner qualifies, it
        /// logs an error and throws ArgumentOutOfRangeException. A fixed setup whose owner fails
        /// the truth test throws NullReferenceException.
        /// </summary>
        private OwnerSettings GetOwnerBySetup(OwnerSetup setup) {
            if (setup.random) {
                AbstractDatabase<OwnerSettings> database;
                bool result = Data.TryGetDatabase<OwnerSettings>(out database);
                List<OwnerSettings> owners = database.FindAll((o) => (setup.type & o.OwnerType) != 0 && (setup.type == OwnerType.Family || (setup.gender & o.Gender) != 0));
                if (owners.Count > 0) {
                    // Random.Range with int arguments excludes the upper bound. With 3 candidates
                    // it returns index 0, 1 or 2.
                    return owners[UnityEngine.Random.Range(0, owners.Count)];
                } else {
                    Debug.LogError(string.Format("There is no owner for the provided owner type {0} gender {1} ", setup.type, setup.gender));
                    throw new ArgumentOutOfRangeException();
                }             
            } else if (setup.owner) {
                return setup.owner;
            } else {
                throw new NullReferenceException("The owner is undefined");
            }
        }

        public OwnerSettings GetOwner() {
            return GetOwnerBySetup(ownerSetup);
        }

        /// <summary>
        /// A random newOwnerSetup is drawn on its own, so it may return the same asset as the
        /// initial owner.
        /// </summary>
        public OwnerSettings GetNewOwner(OwnerSettings owner) {
            if (useNewOwner) {
                return GetOwnerBySetup(newOwnerSetup);
            } else {
                return owner;
            }
        }

        public string GetOwnerName(OwnerSettings ownerSettings) {
            if (ownerSetup.randomName) {
                return OwnerSettings.GetRandomOwnerNameLocaId(ownerSettings);
            } else {
                return ownerSettings.OwnerName;
            }
        }

        /// <summary>
        /// ownerName is normally the result of GetOwnerName. It is returned unchanged when no new
        /// owner is configured.
        /// </summary>
        public string GetNewOwnerName(OwnerSettings newOwnerSettings, string ownerName) {
            if (useNewOwner) {
                if (newOwnerSetup.randomName) {
                    return OwnerSettings.GetRandomOwnerNameLocaId(newOwnerSettings);
                } else {
                    return newOwnerSettings.OwnerName;
                }
            } else {
                return ownerName;
            }
        }

        /// <summary>
        /// The filter uses the animalType parameter, not the animalType field. It keeps animals
        /// whose type overlaps that parameter and that the player has unlocked. If none qualify, it
        /// logs an error and falls back to the fixed animal field, which may be unset. When
        /// randomAnimal is false, both arguments are unused.
        /// </summary>
        public AnimalSettings GetRandomAnimal(IPlayer player, AnimalType animalType) {
            if (randomAnimal) {
                AbstractDatabase<AnimalSettings> database;
                bool result = Data.TryGetDatabase<AnimalSettings>(out database);
                List<AnimalSettings> animals = database.FindAll((animal) => (animal.Type & animalType) != 0 && player.Record.IsAnimalUnlocked(animal));
                if (animals.Count > 0) {
                    return animals.RandomElement();
                } else {
                    Debug.LogError("There is no animal for the provided animal type: " + animalType);
                }
            }
            return this.animal;
        }

    }
}
