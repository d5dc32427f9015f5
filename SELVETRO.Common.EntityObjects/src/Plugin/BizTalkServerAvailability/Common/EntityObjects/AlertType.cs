/*
 * Chooses whether an availability alert needs all servers down or any one server down; it has no
 * DataContract attribute.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.BizTalkServerAvailability.Common.EntityObjects
{
    public enum AlertType
    {
        [EnumMember]
        [Description("All Servers are down")]
        AllServersareDown = 0,
        [EnumMember]
        [Description("Any one Server is down")]
        AnyServer = 1
    }
}
