using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace elbeRo.Database
{
    /// <summary>
    /// A base class for typed asset databases.
    /// Extend this class to create a new type of database.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class AbstractDatabase<T> : AbstractDatabase, System.Collections.Generic.IEnumerable<T>, IGenericCollection where T : ScriptableObject, IIdAsset
    {
        /// <summary>
        /// List of items in the database.
        /// </summary>
        [SerializeField]
        [VerifyContiguous]
        private List<T> assets;

        /// <summary>
        /// Dicionary that allows to retrieve assets by id.
        /// </summary>
        private Dictionary<string, T> dict;

        /// <summary>
        /// Gets the type of the asset in the database.
        /// </summary>
        /// <value>
        /// The type of the asset.
        /// </value>
        public Type AssetType
        {
            get { return typeof(T); }
        }

        /// <summary>
        /// Raises the enable event.
        /// </summary>
        protected virtual void OnEnable()
        {
            // A freshly created asset has a null list, so one is created here before the lookup is
            // built.
            if (assets == null)
                assets = new List<T>();

            BuildDictionary();
        }

        /// <summary>
        /// Builds the dictionary.
        /// </summary>
        private void BuildDictionary()
        {
            // Rebuilt on every OnEnable, so changes to the asset list only show up in lookups
            // after a re-enable.
            dict = new Dictionary<string, T>();
            for (int i = 0; i < assets.Count; ++i)
            {
                // Null entries are skipped here but are still counted by GetAssetCount and
                // returned by GetAssetAt.
                if (assets[i] != null)
                {
                    // When two assets share an id, the later one in the list replaces the earlier
                    // one in the lookup.
                    dict[assets[i].Id] = assets[i];
                }
            }
        }

        /// <summary>
        /// Try to find an asset by id.
        /// </summary>
        /// <returns><c>true</c>, if get asset, <c>false</c> otherwise.</returns>
        /// <param name="id">Identifier.</param>
        /// <param name="asset">Asset.</param>
        public bool TryGetAsset(string id, out T asset)
        {
            // Looks up by id only; an id that is null throws in the dictionary.
            return dict.TryGetValue(id, out asset);
        }

        /// <summary>
        /// Gets the number of assets in the database.
        /// </summary>
        /// <returns>The asset count.</returns>
        public int GetAssetCount()
        {
            return assets.Count;
        }

        /// <summary>
        /// Gets an asset at a specified index.
        /// </summary>
        /// <returns>The asset at.</returns>
        /// <param name="index">Index.</param>
        public T GetAssetAt(int index)
        {
            return assets[index];
        }

        public List<T> FindAll(Predicate<T> pred)
        {
            int count = assets.Count;

            List<T> finedItems = new List<T>();
            for (int i = 0; i < count; i++)
            {
                if (pred(assets[i]))
                    finedItems.Add(assets[i]);
            }

            return finedItems;
        }

        /// <summary>
        /// Returns the first match in list order, or null when none matches.
        /// </summary>
        public T FindFirst(Predicate<T> pred)
        {
            for (int i = assets.Count, n = 0; n < i; n++)
            {
                if (pred(assets[n]))
                    return assets[n];
            }

            return null;
        }

        #region IEnumerable implementation

        public IEnumerator<T> GetEnumerator()
        {
            return assets.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return assets.GetEnumerator();
        }

        #endregion
    }
}
