/*
 * On state entry, copies the enclosure record's IsDirty flag into a bool parameter.
 */
using elbeRo.Statemachine;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.World
{
	[AddComponentMenu("PetHotel/Shared/World/Get Is Dirty")]
	public sealed class GetIsDirty : AbstractEnclosureAction
	{
		[SerializeField]
		private BoolParameter result;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			// If the parameter holds no EnclosureRecord, the result keeps its previous value.
			if (base.EnclosureRecord)
			{
				this.result.Value = base.EnclosureRecord.IsDirty;
			}
		}
	}
}
