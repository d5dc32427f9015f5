/*
 * Observed orchestration states, numbered 0 to 5. Here Stopped is 2 and Started is 3, the reverse
 * of the expected-state enum, so the two enums must be compared by name, not by number.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects
{
    [DataContract(Name = "OrchestrationStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/Orchestrations/1.0")]
    public enum OrchestrationStatus
    {
        [EnumMember]
        Unbound,
        [EnumMember]
        Bound,
        [EnumMember]
        Stopped,
        [EnumMember]
        Started,
        [EnumMember]
        UnMapped,
        [EnumMember]
        NotPresent
    }
}
