/*
 * Resolves its guid against the local player's building database through GetByGUID. The implicit
 * conversions let a BuildingRecord and this reference stand in for each other, and reading through
 * the reference performs the lazy lookup.
 */
using System ;
using System.Runtime.Serialization ;

using PetHotel.GameLogic.World.Buildings ;
using PetHotel.GameLogic.Player ;

namespace PetHotel.Database
{
	[Serializable]
	[DataContract()]
	public sealed class BuildingRecordRef : AbstractRecordRef<BuildingRecord>
	{
		public BuildingRecordRef() : base() { }
		public BuildingRecordRef(BuildingRecord record) : base(record) { }
		public BuildingRecordRef(string guid) : base(guid) { }

		protected override BuildingRecord FindRecord(string guid)
		{
			return LocalPlayer.Instance.Record.Buildings.GetByGUID(guid) ;
		}

		public static implicit operator BuildingRecordRef(BuildingRecord agent)
		{
			return new BuildingRecordRef(agent) ;
		}

		public static implicit operator BuildingRecord(BuildingRecordRef reference)
		{
			return reference.Record ;
		}
	}
}
