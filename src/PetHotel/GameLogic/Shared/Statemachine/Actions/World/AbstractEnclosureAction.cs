/*
 * Base class for enclosure actions; it exposes the enclosure parameter as an EnclosureRecord for
 * subclasses to use.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	public abstract class AbstractEnclosureAction : AbstractSharedAction
	{
		[SerializeField]
		private InstanceParameter enclosure;

		protected EnclosureRecord EnclosureRecord
		{
			get
			{
				// The value is re-read on each access. Null, or a value of another type, yields
				// null, so subclasses test the result before using it.
				if (this.enclosure.Value is EnclosureRecord)
				{
					return this.enclosure.Value as EnclosureRecord;
				}
				return null;
			}
		}
	}
}
