/*
 * Resolves its guid against the local player's animal database. The implicit conversions let an
 * AnimalRecord and this reference stand in for each other; converting from a record builds a new
 * reference each time.
 */
using System ;
using System.Runtime.Serialization ;

using PetHotel.GameLogic.Animals ;
using PetHotel.GameLogic.Player ;

namespace PetHotel.Database
{
	[Serializable]
	[DataContract()]
	public sealed class AnimalRecordRef : AbstractRecordRef<AnimalRecord>
	{
		public AnimalRecordRef() : base() { }
		public AnimalRecordRef(AnimalRecord record) : base(record) { }
		public AnimalRecordRef(string guid) : base(guid) { }

		protected override AnimalRecord FindRecord(string guid)
		{
			return LocalPlayer.Instance.Record.Animals.GetByGUID(guid) ;
		}

		public static implicit operator AnimalRecordRef(AnimalRecord agent)
		{
			return new AnimalRecordRef(agent) ;
		}

		/// <summary>
		/// Reading goes through Record, so it can trigger the lazy database lookup.
		/// </summary>
		public static implicit operator AnimalRecord(AnimalRecordRef reference)
		{
			return reference.Record ;
		}
	}
}
