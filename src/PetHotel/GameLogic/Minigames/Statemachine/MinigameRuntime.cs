/*
 * Runs one minigame's state machine against a target, keeping a two-way link between runtime and
 * target and turning state changes into events. SetState raises OnStarted, OnFinished or
 * OnCanceled by the type of the entered state, and a finish also reports quest progress.
 * FinishMinigame and CancelMinigame jump to those states and then detach the target.
 */
using System;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Minigames.Statemachine.States;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;

namespace PetHotel.GameLogic.Minigames.Statemachine
{
	public sealed class MinigameRuntime : StatemachineRuntime
	{
		public event Action<MinigameRuntime> OnCanceled;
		public event Action<MinigameRuntime> OnFinished;
		public event Action<MinigameRuntime> OnStarted;

		public MinigameStatemachine MinigameStatemachine { get { return Statemachine as MinigameStatemachine; } }
		public MinigameSettings MinigameSettingsInstance { get { return Controller as MinigameSettings; } }

		public IMinigameTarget Target
		{
			get { return target; }
			// Unlinks the old target before linking the new one, so a replaced target no longer
			// points at this runtime; assigning the same target again does nothing.
			set
			{
				if (target != value)
				{
					if (target != null)
						target.CurrentMinigameRuntime = null;

					target = value;

					if (target != null)
						target.CurrentMinigameRuntime = this;
				}
			}
		}

		IMinigameTarget target;

		MinigameSettings minigame;

		public MinigameRuntime(MinigameSettings minigame, IMinigameTarget target) : base(minigame)
		{
			Target = target;

			this.minigame = minigame;
		}

		public void FinishMinigame()
		{
			SetState(MinigameStatemachine.FinishState);

			// Only the target's back-reference is cleared; the Target property still returns the
			// old target.
			if (Target != null)
				Target.CurrentMinigameRuntime = null;
		}

		public void CancelMinigame()
		{
			SetState(MinigameStatemachine.CancelState);

			if (Target != null)
				Target.CurrentMinigameRuntime = null;
		}

		public override void SetState(IState state)
		{
			// The base change runs before any event, so handlers already see the new state; a null
			// state matches no branch and raises nothing.
			base.SetState(state);

			if (state is StartState)
			{
				if (OnStarted != null)
					OnStarted(this);
			}
			else if (state is FinishState)
			{
				if (OnFinished != null)
					OnFinished(this);

				QuestManager.ReportQuestProgress(QuestProgress.Create<MinigameGoal>(1).AddParameter("runtime", this));
			}
			else if (state is CancelState)
			{
				if (OnCanceled != null)
					OnCanceled(this);
			}
		}
	}
}
