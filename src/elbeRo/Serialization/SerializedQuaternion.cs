/*
 * Copies a Quaternion's four components into a data-contract struct and back through implicit
 * conversions. Assignments in either direction need no cast. The components pass through as they
 * are, without normalizing.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Serialization
{
    /// <summary>
    /// A Quaternion as a saved record holds it.
    /// </summary>
    [Serializable, DataContract]
    public struct SerializedQuaternion
    {
        /// <summary>
        /// Each component is a DataMember, so DataContractSerializer writes and reads all four.
        /// </summary>
        [DataMember]
        public float x;

        [DataMember]
        public float y;

        [DataMember]
        public float z;

        [DataMember]
        public float w;

        public static implicit operator SerializedQuaternion(Quaternion rotation)
        {
            return new SerializedQuaternion { x = rotation.x, y = rotation.y, z = rotation.z, w = rotation.w };
        }

        public static implicit operator Quaternion(SerializedQuaternion rotation)
        {
            return new Quaternion(rotation.x, rotation.y, rotation.z, rotation.w);
        }
    }
}
