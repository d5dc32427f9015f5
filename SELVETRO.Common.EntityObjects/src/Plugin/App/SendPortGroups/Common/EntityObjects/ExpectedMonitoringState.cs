/*
 * Expected send port group states, written under the send port groups schema namespace.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects
{
    [DataContract(Name = "ExpectedMonitoringState", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPortGroups/1.0")]
    public enum ExpectedMonitoringState
    {
        [EnumMember]
        Bound,
        /// <summary>
        /// Started is set to 2, so Stopped is 3, Ignore 4, UnMapped 5 and Remove 6, while Bound
        /// stays 0 and no member has the value 1.
        /// </summary>
        [EnumMember]
        Started = 2,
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
