/*
 * Serializable base for agent records; subclasses supply the controller and agent links, which are
 * excluded from data-contract serialization.
 */
using System;
using System.Runtime.Serialization;
using elbeRo.Serialization;

namespace PetHotel.GameLogic.Agent
{
    [Serializable]
    [DataContract]
    public abstract class AbstractAgentRecord : SerializedUnique, IAgentRecord
    {
        [IgnoreDataMember]
        public abstract IAgentController Controller { get; set; }

        [IgnoreDataMember]
        public abstract IAgent Agent { get; }
    }
}
