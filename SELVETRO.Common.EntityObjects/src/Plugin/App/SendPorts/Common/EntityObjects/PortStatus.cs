/*
 * Observed send port states, numbered 0 to 4 with no gaps. Started is 1 here but 2 in the
 * expected-state enum, so the two must be mapped by name.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    [DataContract(Name = "PortStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0")]
    public enum PortStatus
    {
        [EnumMember]
        Bound,
        [EnumMember]
        Started,
        [EnumMember]
        Stopped,
        [EnumMember]
        UnMapped,
        [EnumMember]
        NotPresent
    }
}
