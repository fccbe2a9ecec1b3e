/*
 * Links an agent record to the agent object it drives and forwards animation requests to that
 * agent. On Dispose it clears the controller back links that both the record and the agent hold.
 * The bool and true/false operators let an instance be tested directly in conditions, giving false
 * only for null.
 */
using System;
using Minigames=PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Minigames.Statemachine;


namespace PetHotel.GameLogic.Agent
{
    public abstract class AbstractAgentController : IAgentController, IDisposable, Minigames.IMinigameTarget
    {

        public AbstractAgentController(AbstractAgentRecord record, IAgent agent)
        {
            Record = record;
            Agent = agent;
        }
        public IAgentRecord Record
        {
            get;
            private set;
        }

        public IAgent Agent
        {
            get;
            private set;
        }

        /// <summary>
        /// Because this type declares no == overload, obj == null compares references.
        /// </summary>
        public static implicit operator bool(AbstractAgentController obj)
        {
            return !(obj == null);
        }

        public static bool operator true(AbstractAgentController obj)
        {
            return !(obj == null);
        }

        public static bool operator false(AbstractAgentController obj)
        {
            return obj == null;
        }

        public virtual void TriggerAnimation(string trigger, int index = -1)
        {
            Agent.TriggerAnimation(trigger, index);
        }

        public virtual void PlayAnimation(string name, int index = -1)
        {
            Agent.PlayAnimation(name, index);
        }

        /// <summary>
        /// Record and Agent themselves are kept; only their Controller links are cleared, so a
        /// disposed controller still returns Record and Agent.
        /// </summary>
        public virtual void Dispose()
        {
            if(Record != null) {
                Record.Controller = null;
            }

            if(Agent != null) {
                Agent.Controller = null;
            }
        }
        public abstract Minigames.Statemachine.MinigameRuntime CurrentMinigameRuntime {get; set;}
    }
}
