using System;
using System.Runtime.Serialization;

namespace PetHotel.GameLogic.Agent
{
	/// <summary>
	/// The gender of an agent or animal.
	/// </summary>
	[Flags]
	[DataContract]
	public enum Gender
	{
		/// <summary>
		/// A male agent or animal.
		/// </summary>
		[EnumMember]
		Male		= 1 << 0,

		/// <summary>
		/// A female agent or animal.
		/// </summary>
		[EnumMember]
		Female = 1 << 1,
	}
}
