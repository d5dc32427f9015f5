/*
 * States an orchestration is expected to be in, plus Ignore, UnMapped and Remove, numbered 0 to 6,
 * so Unbound is the default. The enum is written under the orchestrations schema namespace.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects
{
    [DataContract(Name = "ExpectedMonitoringState", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/Orchestrations/1.0")]
    public enum ExpectedMonitoringState
    {
        [EnumMember]
        Unbound,
        [EnumMember]
        Bound,
        [EnumMember]
        Started,
        [EnumMember]
        Stopped,
        [EnumMember]
        Ignore,
        [EnumMember]
        UnMapped,
        [EnumMember]
        Remove
    }
}
