/*
 * Scene singleton that spawns, tracks and removes the collectible objects for the current player.
 * Initialize respawns each saved collectible, at its spawnpoint when the stored guid matches one
 * and at the stored pose otherwise, and then sets the current player. Shutdown returns every
 * instance to the pool and clears the player. Update spawns random collectibles at free
 * spawnpoints on a schedule stored in the player record. New spawns first add the record to the
 * player and only then create the pooled model.
 */
namespace PetHotel.GameLogic.World
{
    using System.Collections.Generic;
    using PetHotel.GameLogic.Items;
    using PetHotel.GameLogic.Player;
    using elbeRo;
    using elbeRo.Attributes;
    using UnityEngine;
    using PetHotel.GameLogic.World.Buildings;

    public sealed class CollectiblesManager : WeakMonoBehaviourSingleton<CollectiblesManager>
    {
        [SerializeField]
        [VerifyContiguous]
        Spawnpoint[] spawnpoints;

        /// <summary>
        /// Null before Initialize and after Shutdown, which stops Update from spawning.
        /// </summary>
        IPlayer currentPlayer;

        [SerializeField]
        [MinMaxRange(0.0f, 600.0f)]
        MinMaxFloat timeRange = new MinMaxFloat(30.0f, 60.0f);

        /// <summary>
        /// Live spawned objects; Shutdown and RemoveCollectible remove entries and return their
        /// objects to the pool.
        /// </summary>
        List<Collectible> collectibleInstances = new List<Collectible>();
        /// <summary>
        /// Scratch list reused by GetRandomFreeSpawnpoint instead of allocating one per call.
        /// </summary>
        List<Spawnpoint> randomSpawnpoints = new List<Spawnpoint>();

        public Spawnpoint[] Spawnpoints { get { return spawnpoints; } }

        void Update()
        {
            if (currentPlayer != null && currentPlayer.Record && currentPlayer.Record.CanAddCollectible)
            {
                // Catches up on missed intervals, one spawn each. Example with every draw at 45 s
                // and the next spawn due 120 s ago: spawns are due at -120, -75 and -30, then the
                // next time is +15 s and the loop ends. A failed spawn, such as when no spawnpoint
                // is free, still advances the time.
                while (currentPlayer.Record.NextCollectibleSpawn < System.DateTime.Now)
                {
                    if (currentPlayer.Record.CanAddCollectible)
                    {
                        SpawnRandomCollectible(currentPlayer, false);
                        currentPlayer.Record.NextCollectibleSpawn += System.TimeSpan.FromSeconds(timeRange.RandomRange());
                    }
                    else
                    {
                        // Once the player can take no more, the backlog is dropped and the next
                        // spawn is timed from now.
                        currentPlayer.Record.NextCollectibleSpawn = System.DateTime.Now + System.TimeSpan.FromSeconds(timeRange.RandomRange());
                        break;
                    }
                }
            }
        }

        public static void Initialize(IPlayer player)
        {
            // Saved records are respawned without AddCollectible, so they are not added to the
            // player a second time.
            for (int i = 0; i < player.Record.Collectibles.Count; ++i)
            {
                CollectibleRecord record = player.Record.Collectibles[i];

                Spawnpoint spawnpoint;
                // A null guid, or a guid no longer in the array, falls back to the stored pose.
                if (MonoBehaviourSingleton<CollectiblesManager>.Instance.TryGetSpawnpoint(record.SpawnpointSettingsId, out spawnpoint))
                {
                    SpawnCollectible(spawnpoint, record);
                }
                else
                {
                    SpawnCollectible(record.Position, record.Rotation, record);
                }
            }

            MonoBehaviourSingleton<CollectiblesManager>.Instance.currentPlayer = player;
        }

        public static void Shutdown()
        {
            // Removes from the front until the list is empty, pooling each object.
            while (MonoBehaviourSingleton<CollectiblesManager>.Instance.collectibleInstances.Count > 0)
            {
                var instance = MonoBehaviourSingleton<CollectiblesManager>.Instance.collectibleInstances[0];
                GameObjectPool.ReturnToPool(instance.cachedGameObject);
                MonoBehaviourSingleton<CollectiblesManager>.Instance.collectibleInstances.RemoveAt(0);
            }

            MonoBehaviourSingleton<CollectiblesManager>.Instance.currentPlayer = null;
        }

        public bool SpawnRandomCollectible(IPlayer player, bool autoCollect)
        {
            Spawnpoint spawnpoint = GetRandomFreeSpawnpoint(player);
            // Returns false when no spawnpoint is free or the player rejects the record.
            return spawnpoint != null && SpawnCollectible(player, spawnpoint, GameSettings.GetRandomItem(), autoCollect);
        }

        public static bool SpawnCollectible(IPlayer player, Vector3 position, Quaternion rotation, ItemSettings item, bool autoCollect)
        {
            ItemRecord itemRecord = new ItemRecord(item);
            CollectibleRecord collectibleRecord = new CollectibleRecord(position, rotation, itemRecord, autoCollect);
            // The object is created only if the player accepts the record, so the saved list and
            // the scene stay in step.
            if (player.AddCollectible(collectibleRecord))
            {
                SpawnCollectible(position, rotation, collectibleRecord);
                return true;
            }

            return false;
        }

        static bool SpawnCollectible(IPlayer player, Spawnpoint spawnpoint, ItemSettings item, bool autoCollect)
        {
            ItemRecord itemRecord = new ItemRecord(item);

            CollectibleRecord collectibleRecord = new CollectibleRecord(spawnpoint, itemRecord, autoCollect);
            if (player.AddCollectible(collectibleRecord))
            {
                SpawnCollectible(spawnpoint, collectibleRecord);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the spawnpoint's current pose, not the pose saved in the record.
        /// </summary>
        static void SpawnCollectible(Spawnpoint spawnpoint, CollectibleRecord collectibleRecord)
        {
            SpawnCollectible(spawnpoint.position, spawnpoint.rotation, collectibleRecord);
        }

        static void SpawnCollectible(Vector3 position, Quaternion rotation, CollectibleRecord collectibleRecord)
        {
            ItemRecord itemRecord = collectibleRecord.ItemRecord;

            var settings = itemRecord.ItemSettings;
            // An item whose settings have no ModelComponent gets no scene object, while its record
            // stays with the player.
            var model = settings.GetComponent<ModelComponent>();
            if (model)
            {
                var gameObject = GameObjectPool.Instantiate(model.Model, position: position, rotation: rotation);
                // The pooled model must carry a Collectible component; UpdateData starts the
                // auto-collect wait if the record asks for it.
                var collectible = gameObject.GetComponent<Collectible>();
                MonoBehaviourSingleton<CollectiblesManager>.Instance.collectibleInstances.Add(collectible);
                collectible.UpdateData(collectibleRecord);
            }
        }

        public bool RemoveCollectible(CollectibleRecord collectibleRecord)
        {
            // Walks backwards and removes only the first instance found whose record is the same
            // reference.
            for (int i = collectibleInstances.Count; --i >= 0;)
            {
                Collectible instance = collectibleInstances[i];
                if (instance.CollectibleRecord == collectibleRecord)
                {
                    collectibleInstances.RemoveAt(i);
                    GameObjectPool.ReturnToPool(instance.cachedGameObject);
                    return true;
                }
            }

            return false;
        }

        public bool TryGetSpawnpoint(string spawnpointGuid, out Spawnpoint spawnpoint)
        {
            spawnpoint = null;

            for (int i = 0; i < spawnpoints.Length; ++i)
            {
                // String equality, so a null guid matches only a spawnpoint whose guid is also
                // null.
                if (spawnpoints[i].Guid == spawnpointGuid)
                {
                    spawnpoint = spawnpoints[i];
                    return true;
                }
            }

            return false;
        }

        public Spawnpoint GetRandomFreeSpawnpoint(IPlayer player)
        {
            randomSpawnpoints.Clear();

            CollectibleRecord collectibleRecord;
            for (int i = 0; i < spawnpoints.Length; ++i)
            {
                // A spawnpoint counts as taken when TryGetCollectible finds a record for its guid;
                // the found record itself is discarded.
                if (!player.Record.TryGetCollectible(spawnpoints[i].Guid, out collectibleRecord))
                {
                    randomSpawnpoints.Add(spawnpoints[i]);
                }
            }

            // Null when the array is empty or every spawnpoint is taken.
            if (randomSpawnpoints.Count > 0)
            {
                return randomSpawnpoints.RandomElement();
            }

            return null;
        }
    }
}
