/*
 * Store of records keyed by their Guid string, carrying DataContract and Unity serialization
 * attributes. Add refuses a record whose Guid is already present, lookups with a null Guid return
 * the default value instead of throwing, and the query methods scan every record in dictionary
 * order. Enumeration runs over the live values, while ForEach iterates a snapshot so its callbacks
 * may add or remove records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using UnityEngine;

using elbeRo.Serialization;

namespace elbeRo.Database
{
	[Serializable, DataContract]
	public class RuntimeDatabase<RecordType> : IEnumerable<RecordType> where RecordType : SerializedUnique
	{
		[DataMember, SerializeField]
		protected Dictionary<string, RecordType> records = new Dictionary<string, RecordType>();
		
		public int Count
		{
			get { return this.records.Count; }
		}

		public bool IsEmpty
		{
			get { return this.Count == 0; }
		}
		
		#region constructor

		public RuntimeDatabase() : base()
		{
		}

		public RuntimeDatabase(RuntimeDatabase<RecordType> rhs) : this()
		{
			// The dictionary is new, so adding or removing in one database leaves the other
			// unchanged, but both hold the same record objects.
			this.records = new Dictionary<string, RecordType>(rhs.records);
		}
		#endregion

		#region Record functions

		public RecordType[] ToArray()
		{
			var result = new RecordType[this.records.Values.Count];
			this.records.Values.CopyTo(result, 0);
			return result;
		}

		/// <summary>
		/// Returns the default value when guid is null or not found.
		/// </summary>
		public RecordType GetByGUID(string guid)
		{
			RecordType record;
			if (guid != null && this.records.TryGetValue(guid, out record))
			{
				return record;
			}
			
			return default(RecordType);
		}
		
		public bool TryGetByGUID(string guid, out RecordType record)
		{
			if (guid == null)
			{
				record = default(RecordType);
				return false;
			}
			return this.records.TryGetValue(guid, out record);
		}

		public virtual bool Add(RecordType record)
		{
			// A duplicate Guid returns false and keeps the stored record; a null Guid makes
			// ContainsKey throw.
			if (this.records.ContainsKey(record.Guid))
				return false;

			this.records.Add(record.Guid, record);
			return true;
		}
		
		public bool Remove(string guid)
		{
			// False when guid is absent; a null guid throws here, unlike the lookups.
			return this.records.Remove(guid);
		}
		
		public void Clear()
		{
			this.records.Clear();
		}
		
		public virtual int CountAll(Predicate<RecordType> predicate)
		{
			int count = 0;
			
			foreach (var pair in this.records)
			{
				if (predicate(pair.Value))
				{
					++count;
				}
			}
			return count;
		}

		public virtual bool Remove(RecordType record)
		{
			// Removes by Guid, so a different object sharing the Guid is removed as well.
			return this.Remove(record.Guid);
		}

		/// <summary>
		/// Returns the first match in dictionary enumeration order, or the default value when none
		/// match.
		/// </summary>
		public RecordType FindFirst(Predicate<RecordType> predicate)
		{
			foreach (var pair in this.records)
			{
				if (predicate(pair.Value))
				{
					return pair.Value;
				}
			}
			
			return default(RecordType);
		}
		
		public List<RecordType> FindAll(Predicate<RecordType> predicate)
		{
			// Always a new list, empty when nothing matches.
			List<RecordType> matches = new List<RecordType>();
			
			foreach (var pair in this.records)
			{
				if (predicate(pair.Value))
				{
					matches.Add(pair.Value);
				}
			}
			
			return matches;
		}

		public delegate void RecordDelegate(RecordType record);

		public void ForEach(RecordDelegate callback)
		{
			// copy so callbacks that change the records don't invalidate the enumerator
			RecordType[] cache = new RecordType[this.Count];
			this.records.Values.CopyTo(cache, 0);
			
			for (int i = 0; i < cache.Length; ++i)
			{
				callback(cache[i]);
			}
		}
		#endregion
		
		#region IEnumerator implementation
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.records.Values.GetEnumerator();
		}
		
		/// <summary>
		/// Enumerates live values, so changing the database inside a foreach throws
		/// InvalidOperationException, unlike ForEach.
		/// </summary>
		public IEnumerator<RecordType> GetEnumerator()
		{
			return this.records.Values.GetEnumerator();
		}
		#endregion
	}
}
