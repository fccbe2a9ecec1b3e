using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Statemachine
{
	/// <summary>
	/// Runs a statemachine on a copy of its controller: Start enters the default state, each Update first takes
	/// the first transition out of the current state (or from any state) whose conditions validate and then
	/// updates the state. Dispose exits the state and destroys the copy.
	/// </summary>
	public class StatemachineRuntime : IDisposable
	{
		/// <summary>
		/// (runtime, state entered, state left)
		/// </summary>
		public event Action<StatemachineRuntime, IState, IState> OnStateEnter;

		/// <summary>
		/// (runtime, state left, state entered next)
		/// </summary>
		public event Action<StatemachineRuntime, IState, IState> OnStateExit;

		/// <summary>
		/// Seconds spent in the current state.
		/// </summary>
		protected float time;

		IState state;

		readonly List<Graphs.ITransition> transitions = new List<Graphs.ITransition>();

		readonly List<AbstractParameter> parameters = new List<AbstractParameter>();

		public StatemachineRuntime(StatemachineController controller)
		{
			Controller = (StatemachineController)controller.Instantiate();
			Controller.Runtime = this;
			Statemachine = Controller.Statemachine;
		}

		public StatemachineController Controller { get; private set; }

		public IStatemachine Statemachine { get; private set; }

		public virtual void Start()
		{
			SetState(Statemachine.DefaultState);
		}

		/// <summary>
		/// Exits the current state and enters the given one (none for null). An action may set another state
		/// while the state is being entered; the state entered last is then the current one.
		/// </summary>
		public virtual void SetState(IState next)
		{
			var last = state;
			if (last != null)
			{
				last.OnExit();
				if (OnStateExit != null)
					OnStateExit(this, last, next);
			}

			state = next;
			time = 0f;
			if (next != null)
			{
				next.OnEnter();
				if (state == next && OnStateEnter != null)
					OnStateEnter(this, next, last);
			}
		}

		public void Update()
		{
			if (state == null)
				return;

			time += Time.deltaTime;

			// Transitions are validated before the state is updated, so a condition that clears what it saw in
			// its update still lets its transition be taken.
			transitions.Clear();
			Statemachine.Root.GetTransitionsFromNode(transitions, state);
			Statemachine.Root.GetTransitionsFromNode(transitions, null);
			for (int i = 0, count = transitions.Count; i < count; ++i)
			{
				var transition = transitions[i] as SerializedTransition;
				if (!transition.Mute && transition.Validate())
				{
					ConsumeTriggers(transition);
					SetState(transition.Destination as IState);
					return;
				}
			}

			state.OnUpdate();
		}

		public void FixedUpdate()
		{
			if (state != null)
				state.OnFixedUpdate();
		}

		public void LateUpdate()
		{
			if (state != null)
				state.OnLateUpdate();
		}

		public void OnAnimatorIK(int layer)
		{
			if (state != null)
				state.OnAnimatorIK(layer);
		}

		/// <summary>
		/// A trigger holds until a transition whose conditions use it is taken.
		/// </summary>
		void ConsumeTriggers(SerializedTransition transition)
		{
			parameters.Clear();
			transition.CollectObjectsUsingParameters(parameters);
			for (int i = 0, count = parameters.Count; i < count; ++i)
			{
				var parameter = parameters[i].Parameter;
				if (parameter != null && parameter.type == ParameterType.Trigger)
					parameter.BoolValue = false;
			}
		}

		public void Dispose()
		{
			if (state != null)
				state.OnExit();
			state = null;
			ELBEROTools.DestroyImmediate(Controller, true);
		}

		/// <summary>
		/// False once disposed.
		/// </summary>
		public static implicit operator bool(StatemachineRuntime runtime)
		{
			return runtime != null && runtime.Controller;
		}
	}
}//#End of namespace
