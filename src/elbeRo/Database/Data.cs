using UnityEngine;
using System.Collections.Generic;
using System;
using elbeRo.Attributes;

namespace elbeRo.Database
{
    /// <summary>
    /// A central class that stores and manages typed asset databases.
    /// </summary>
    [ExecuteInEditMode]
    public class Data : MonoBehaviourSingleton<Data>
    {
        [SerializeField]
        private List<AbstractDatabase> databases;

        /// <summary>
        /// Dictionary that allows to retrieve a database by a typed type.
        /// </summary>
        private Dictionary<Type, AbstractDatabase> dict;

        /// <summary>
        /// Gets the type to database dictionary.
        /// </summary>
        /// <value>
        /// The type to database dictionary.
        /// </value>
        private Dictionary<Type, AbstractDatabase> Dict
        {
            get
            {
                // Built lazily on first use, so databases added after that are not seen.
                if (dict == null)
                    InitDictionary();
                return dict;
            }
        }

        /// <summary>
        /// Raises the enable event.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            if (databases == null)
                databases = new List<AbstractDatabase>();
        }

        /// <summary>
        /// Initializes the dictionary.
        /// </summary>
        private void InitDictionary()
        {
            dict = new Dictionary<Type, AbstractDatabase>();

            for (int i = 0; i < databases.Count; i++)
            {
                if (databases[i] != null)
                {
                    // Only databases that expose an asset type through IGenericCollection are
                    // registered. When two report the same type, the later one replaces the
                    // earlier.
                    var generic = databases[i] as IGenericCollection;
                    if (generic != null)
                    {
                        dict[generic.AssetType] = databases[i];
                    }
                }
            }
        }
        /// <summary>
        /// Try to get the database of the specified type.
        /// </summary>
        /// <returns><c>true</c>, if get database was found, <c>false</c> otherwise.</returns>
        /// <param name="database">The output database.</param>
        /// <typeparam name="T">Type of the database.</typeparam>
        public static bool TryGetDatabase<T>(out AbstractDatabase<T> database) where T : ScriptableObject, IIdAsset
        {
            database = null;
            AbstractDatabase tmp;
            bool result = Instance.Dict.TryGetValue(typeof(T), out tmp);
            // A database with the right key but the wrong generic type is treated as not found.
            if (result && tmp && tmp is AbstractDatabase<T>)
            {
                database = (AbstractDatabase<T>)tmp;
                return result;
            }
            return false;
        }

        /// <summary>
        /// Try to get the asset with the given id from a database of the specified type.
        /// </summary>
        /// <returns><c>true</c>, if get asset, <c>false</c> otherwise.</returns>
        /// <param name="id">Asset id.</param>
        /// <param name="asset">Resulting found asset.</param>
        /// <typeparam name="T">Type of the asset.</typeparam>
        public static bool TryGetAsset<T>(string id, out T asset) where T : ScriptableObject, IIdAsset
        {
            AbstractDatabase<T> database;
            if (TryGetDatabase(out database))
            {
                return database.TryGetAsset(id, out asset);
            }
            asset = null;
            return false;
        }

        /// <summary>
        /// Gets the number of assets in a database of the specified type.
        /// </summary>
        /// <returns>The asset count.</returns>
        /// <typeparam name="T">Type of the asset.</typeparam>
        public static int GetAssetCount<T>() where T : ScriptableObject, IIdAsset
        {
            AbstractDatabase<T> database;
            if (TryGetDatabase(out database))
            {
                return database.GetAssetCount();
            }
            // A missing database gives a count of zero rather than an error.
            return 0;
        }

        /// <summary>
        /// Gets an asset at index from a database of the specified type.
        /// </summary>
        /// <returns>The asset at.</returns>
        /// <param name="index">Index.</param>
        /// <typeparam name="T">Type of the asset.</typeparam>
        public static T GetAssetAt<T>(int index) where T : ScriptableObject, IIdAsset
        {
            AbstractDatabase<T> database;
            if (TryGetDatabase(out database))
            {
                return database.GetAssetAt(index);
            }
            // A missing database returns null, but an index out of range in an existing one
            // throws.
            return null;
        }
    }
}
