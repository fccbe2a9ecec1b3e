/*
 * Serializable reference that stores only a record's guid string, for both Unity serialization and
 * DataContract. The record itself is found through the subclass's FindRecord on first read and
 * then cached. Setting Record updates both fields; setting Guid drops the cache so the next read
 * looks it up again.
 */
using System ;
using System.Runtime.Serialization ;
using UnityEngine ;
using SerializableUnique = elbeRo.Serialization.SerializedUnique ;

namespace PetHotel.Database
{
	[Serializable]
	[DataContract()]
	public abstract class AbstractRecordRef<T> where T : SerializableUnique
	{
		[SerializeField]
		[DataMember] string guid ;

		[NonSerialized, IgnoreDataMember] T record ;

		[IgnoreDataMember]
		public T Record
		{
			get
			{
				// If FindRecord returns null, the lookup is repeated on every read until it
				// succeeds.
				if (record == null && guid != null)
				{
					record = FindRecord(guid) ;
				}

				return record ;
			}

			set
			{
				// Assigning null clears the guid too, so the reference becomes empty rather than
				// dangling.
				if (value == null)
				{
					record = null ;
					guid = null ;
				}
				else
				{
					record = value ;
					guid = record.Guid ;
				}
			}
		}

		[IgnoreDataMember]
		public string Guid
		{
			get
			{
				return guid ;
			}

			set
			{
				guid = value ;
				record = null ;
			}
		}

		public AbstractRecordRef(T record)
		{
			Record = record ;
		}

		public AbstractRecordRef(string guid)
		{
			Guid = guid ;
		}

		public AbstractRecordRef()
		{

		}

		protected abstract T FindRecord(string guid) ;

		public override bool Equals(object obj)
		{
			AbstractRecordRef<T> reference = obj as AbstractRecordRef<T> ;
			if (reference == null)
			{
				return false ;
			}

			return base.Equals(obj) ;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() ;
		}

		public bool Equals(AbstractRecordRef<T> reference)
		{
			return base.Equals(reference) ;
		}
	}
}
