/*
 * Picks how server availability is checked, ping or telnet, valued 0 and 1.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.BizTalkServerAvailability.Common.EntityObjects
{
    public enum AvailabilityCheckProtocolType
    {
        [EnumMember]
        Ping = 0,
        [EnumMember]
        Telnet = 1
    }
}
