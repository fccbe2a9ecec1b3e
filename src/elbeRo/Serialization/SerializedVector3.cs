/*
 * Copies a Vector3's three components into a data-contract struct and back through implicit
 * conversions, so either type can be assigned to the other.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Serialization
{
    /// <summary>
    /// A Vector3 as a saved record holds it.
    /// </summary>
    [Serializable, DataContract]
    public struct SerializedVector3
    {
        [DataMember]
        public float x;

        [DataMember]
        public float y;

        [DataMember]
        public float z;

        /// <summary>
        /// Each component is copied as is; since the struct holds plain floats, a default instance
        /// converts to Vector3.zero.
        /// </summary>
        public static implicit operator SerializedVector3(Vector3 vector)
        {
            return new SerializedVector3 { x = vector.x, y = vector.y, z = vector.z };
        }

        public static implicit operator Vector3(SerializedVector3 vector)
        {
            return new Vector3(vector.x, vector.y, vector.z);
        }
    }
}
