/*
 * Each time its state is entered, reports the configured event name and progress value to
 * AchievementsManager.TrackAchievement, with the third argument fixed to true. Neither value is
 * checked before the call.
 */
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.Platform.Social.Achievements;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Platform.Social.Achievements
{
	[AddComponentMenu("PetHotel/Shared/Social/Track Achievement")]
	public sealed class TrackAchievement : AbstractSharedAction
	{
		[SerializeField]
		private string eventName;

		[SerializeField]
		private float progress;

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			AchievementsManager.TrackAchievement(eventName, progress, true);
		}
	}
}
