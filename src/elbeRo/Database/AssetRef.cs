using UnityEngine;
using System.Runtime.Serialization;
using System;

namespace elbeRo.Database
{
    /// <summary>
    /// A serializable reference to a typed asset.
    /// Assets are referenced by the asset ids to reduce the size of serializer data.
    /// </summary>
    /// <typeparam name="T">A typed type T to be referenced.</typeparam>
    [Serializable, DataContract]
    public class AssetRef<T> where T : ScriptableObject, IIdAsset
    {
        [NonSerialized, IgnoreDataMember]
        private T asset;

        /// <summary>
        /// Initializes a new instance of the <see cref="elbeRo.Database.AssetRef`1"/> class
        /// by a specified asset.
        /// </summary>
        /// <param name="asset">The asset that is to be referenced.</param>
        public AssetRef(T asset)
        {
            // The id is given a placeholder first, then set from the asset; a null asset keeps the
            // invalid id.
            id = IdAsset.InvalidId;
            this.asset = asset;
            id = asset ? asset.Id : IdAsset.InvalidId;
        }

        /// <summary>
        /// Only the id is serialized; the asset is looked up again on demand.
        /// </summary>
        [SerializeField, DataMember]
        private string id = IdAsset.InvalidId;

        /// <summary>
        /// Initializes a new instance of the <see cref="elbeRo.Database.AssetRef`1"/> class
        /// by a specified asset's id.
        /// </summary>
        /// <param name="id">Asset identifier.</param>
        public AssetRef(string id)
        {
            asset = null;
            this.id = id;
        }

        /// <summary>
        /// Gets or sets the asset.
        /// </summary>
        /// <value>
        /// The asset.
        /// </value>
        [IgnoreDataMember]
        public T Asset
        {
            get
            {
                // The cached asset is resolved from Data on first access. If the lookup fails, it
                // is tried again on every access.
                if (asset == null && id != IdAsset.InvalidId)
                    Data.TryGetAsset<T>(id, out asset);
                return asset;
            }
            set
            {
                // Setting null clears both the cached asset and the id, so the two never disagree.
                if (value == null)
                {
                    asset = null;
                    id = IdAsset.InvalidId;
                }
                else
                {
                    asset = value;
                    id = asset.Id;
                }
            }
        }

        /// <summary>
        /// Gets or sets the asset id.
        /// </summary>
        /// <value>
        /// The asset id.
        /// </value>
        [IgnoreDataMember]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                // Changing the id drops the cached asset so that the next read resolves the new
                // id.
                asset = null;
            }
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="Asset"/> to <see cref="elbeRo.Database.AssetRef`1"/>.
        /// </summary>
        /// <returns>The implicit operator.</returns>
        /// <param name="asset">Asset.</param>
        public static implicit operator AssetRef<T>(T asset)
        {
            return new AssetRef<T>(asset);
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="elbeRo.Database.AssetRef`1"/> to <see cref="Asset"/>.
        /// </summary>
        /// <returns>The implicit operator.</returns>
        /// <param name="reference">Asset reference.</param>
        public static implicit operator T(AssetRef<T> reference)
        {
            // Converting a null reference throws, because there is no null check on it.
            return reference.Asset;
        }
    }
}
