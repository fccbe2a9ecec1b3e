using System;
using UnityEngine;
using elbeRo.Attributes;

namespace elbeRo.Database
{
    /// <summary>
    /// An abstract asset that has unique id used by the asset databases.
    /// </summary>
    public abstract class IdAsset : ScriptableObject, IIdAsset
    {
        /// <summary>
        /// Null serves as the "no asset" id, and AssetRef compares against it.
        /// </summary>
        public static readonly string InvalidId = null;

        /// <summary>
        /// Must be set and not empty; the databases use it as the lookup key.
        /// </summary>
        [SerializeField, Guid, VerifyNotNullOrEmpty]
        private string id = InvalidId;

        /// <summary>
        /// Gets the asset id.
        /// </summary>
        /// <value>
        /// The asset id.
        /// </value>
        public string Id
        {
            get { return id; }
        }
    }
}
