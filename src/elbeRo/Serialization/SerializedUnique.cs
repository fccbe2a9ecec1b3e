using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace elbeRo.Serialization
{
    /// <summary>
    /// A saved record with its own Guid, given when the record is made and kept through serialization.
    /// </summary>
    [Serializable, DataContract]
    public class SerializedUnique
    {
        [DataMember]
        private string guid;

        public SerializedUnique()
        {
            guid = System.Guid.NewGuid().ToString();
        }

        public string Guid
        {
            get { return guid; }
        }

        /// <summary>
        /// A deep copy through the record's data contract; the copy keeps the Guid.
        /// </summary>
        public T Clone<T>() where T : SerializedUnique
        {
            var serializer = new DataContractSerializer(GetType());
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, this);
                stream.Position = 0;
                using (var reader = XmlDictionaryReader.CreateTextReader(stream, XmlDictionaryReaderQuotas.Max))
                    return (T)serializer.ReadObject(reader);
            }
        }

        public static implicit operator bool(SerializedUnique unique)
        {
            return unique != null;
        }
    }
}
