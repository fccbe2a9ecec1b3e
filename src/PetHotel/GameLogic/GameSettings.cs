/*
 * Holds the game's tunable values in one ScriptableObject asset and exposes them through static
 * accessors that all go through the lazily resolved Instance. Instance first tries to load an
 * asset named "GameSettings" from Resources, and falls back to an in-memory object that carries
 * only the field initializer defaults. The reward, debriefing and icon lookups share one rule: a
 * satisfaction level from 1 up selects the matching array entry. GetRandomItem draws a collectible
 * from the serialized weighted list on each call.
 */
using elbeRo;
using elbeRo.Attributes;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Minigames;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PetHotel.GameLogic
{
    public class GameSettings : ScriptableObject
    {
        /// <summary>
        /// Cached result of the first Instance call; every static accessor in this class reads
        /// through it.
        /// </summary>
        private static GameSettings instance;
        public static GameSettings Instance
        {
            get
            {
                // Unity's bool conversion also treats a destroyed object as missing, so a
                // destroyed instance is loaded again rather than reused.
                if (!instance)
                {
                    instance = Resources.Load<GameSettings>("GameSettings");
                    if (!instance)
                    {
                        instance = CreateInstance<GameSettings>();
                        // HideAndDontSave keeps the fallback object out of the hierarchy and stops
                        // it from being saved with a scene.
                        instance.hideFlags = HideFlags.HideAndDontSave;
                    }
                }
                return instance;
            }
        }
        [SerializeField]
        private PetSettings petSettings;
        public static PetSettings MinigamePetSettings { get { return Instance.petSettings; } }
        [SerializeField]
        private ShowerSettings showerSettings;
        public static ShowerSettings MinigameShowerSettings { get { return Instance.showerSettings; } }
        [SerializeField]
        private CatCareSettings catCareSettings;
        public static CatCareSettings MinigameCatCareSettings { get { return Instance.catCareSettings; } }


        [SerializeField]
        [Preview(typeof(Sprite))]
        private Sprite[] satisfactionIcons = null;


        [SerializeField]
        private int maxCollectiblesSpawn = 5;
        public static int MaxCollectiblesSpawn { get { return Instance.maxCollectiblesSpawn; } }


        [SerializeField]
        [elbeRo.Attributes.TimeSpan]
        private float dailySpinInterval = (2 * 60);
        public static System.TimeSpan DailySpinInterval { get { return System.TimeSpan.FromSeconds(Instance.dailySpinInterval); } }




        [SerializeField]
        private int rewardPerDay = 10;
        public static int RewardPerDay { get { return Instance.rewardPerDay; } }


        [SerializeField]
        private int[] defaultRewardTable = new int[] { 25, 50, 60, 75 };


        [SerializeField]
        private string[] defaultDebriefing = new string[] { "Mission.Debriefing.Bad", "Mission.Debriefing.Okay", "Mission.Debriefing.Good", "Mission.Debriefing.Excellent" };

        /// <summary>
        /// Satisfaction is 1-based: 1 reads index 0, a reward of 25 with the default table, and 4
        /// reads index 3, giving 75; values outside 1 to the array length throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static int GetReward(int satisfaction) { return Instance.defaultRewardTable[satisfaction - 1]; }
        /// <summary>
        /// Uses the same 1-based mapping; with the defaults, satisfaction 3 returns the key
        /// "Mission.Debriefing.Good".
        /// </summary>
        public static string GetDebriefing(int satisfaction) { return Instance.defaultDebriefing[satisfaction - 1]; }
        /// <summary>
        /// Uses the same 1-based mapping on the icon array assigned in the asset.
        /// </summary>
        public static Sprite GetSatisfactionIcon(int satisfaction) { return Instance.satisfactionIcons[satisfaction - 1]; }


        [SerializeField]
        [VerifyContiguous]
        private List<WeightedRandomItemSettings> collectibles = new List<WeightedRandomItemSettings>();


        public static ItemSettings GetRandomItem()
        {
            // Builds a fresh weighted list over the serialized collectibles on each call, so edits
            // to the asset take effect on the next draw.
            WeightedRandomList<WeightedRandomItemSettings> randomCollectibles = new WeightedRandomList<WeightedRandomItemSettings>(Instance.collectibles);
            // Random.value is a float from 0 to 1, passed to GetItem to choose the weighted entry
            // whose ItemSettings is returned.
            return randomCollectibles.GetItem(UnityEngine.Random.value).ItemSettings;
        }

        // ---


        [Serializable]
        public class PetSettings
        {
            [SerializeField]
            [Header("Time")]
            private float time = 5;

            /// <summary>
            /// Default of 1, read through StartPetTime.
            /// </summary>
            [SerializeField]
            [Header("General Settings")]
            private float startPetTime = 1;


            /// <summary>
            /// Only the success and pet clips have public accessors.
            /// </summary>
            [Header("Audio")]
            [SerializeField]
            private AudioObject successAudio;
            [SerializeField]
            private AudioObject failAudio;
            [SerializeField]
            private AudioObject petAudio;


            public float Time
            {
                get { return time; }
            }

            public float StartPetTime
            {
                get { return startPetTime; }
            }

            public AudioObject PetAudio { get { return petAudio; } }

            public AudioObject SuccessAudio { get { return successAudio; } }
        }

        [Serializable]
        public class ShowerSettings
        {
            [SerializeField]
            [Header("Time")]
            private float time = 5;


            public float Time
            {
                get { return time; }
            }
        }

        [Serializable]
        public class CatCareSettings
        {
            [SerializeField]
            [Header("Time")]
            private float time = 5;


            public float Time
            {
                get { return time; }
            }
        }
    }
}
