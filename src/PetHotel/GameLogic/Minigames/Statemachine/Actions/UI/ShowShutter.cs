using PetHotel.UI.Dialogs;
using elbeRo.Statemachine;
using UnityEngine;
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.UI
{
	[AddComponentMenu("PetHotel/UI/Show Shutter")]
	/// <summary>
	/// Show shutter.
	/// </summary>
	public class ShowShutter : AbstractAction
	{
		#region Serialized Fields

		/// <summary>
		/// if set to <c>true</c> [show].
		/// </summary>
		[SerializeField]
		private bool
			show = true;

		/// <summary>
		/// if set to <c>true</c> [wait for finish].
		/// </summary>
		[SerializeField]
		private bool
			waitForFinish = true;

		#endregion

		#region Statemachine Events

		/// <summary>
		/// Handles the inner OnStateEnter event.
		/// </summary>
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			// With waitForFinish off, the action counts as finished at once and the shutter
			// animation carries on without blocking the state.
			IsFinished = !waitForFinish;
			if ( show )
			{
				// Either way, the callback sets IsFinished when the shutter finishes, which is
				// what releases a waiting state.
				UIShutterMask.Instance.Show( null, () =>
				{
					IsFinished = true;
				}, true );
			}
			else
			{
				UIShutterMask.Instance.Hide( () =>
				{
					IsFinished = true;
				} );
			}
		}

		#endregion
	}
}
