/*
 * Lists an orchestration's live state, plus NotPresent for configured orchestrations no longer
 * found. Its numbering differs from ExpectedMonitoringState, so the code pairs members explicitly
 * rather than by value.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects
{
    [DataContract(Name = "OrchestrationStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/Orchestrations/1.0")]
    public enum OrchestrationStatus
    {
        [EnumMember]
        Unbound = 0,
        [EnumMember]
        Bound = 1,
        [EnumMember]
        Stopped = 2,
        [EnumMember]
        Started = 3,
        [EnumMember]
        NotPresent = 4
    };
}
