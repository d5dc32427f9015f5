using System.ComponentModel;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace SELVETRO.Plugin.SqlServerAvailability.Common.EntityObjects
{
    /// <summary>
    /// Defines the availability check protocol type
    /// </summary>
    public enum AvailabilityCheckProtocolType
    {
        /// <summary>
        /// Availability check using ping
        /// </summary>
        [EnumMember]
        Ping,
        
        /// <summary>
        /// Availability check using telnet
        /// </summary>
        [EnumMember]
        Telnet,
    }

    /// <summary>
    /// Defines the alert type
    /// </summary>
    public enum AlertType
    {
       /// <summary>
        /// All servers are down
        /// </summary>
        [Description("All Servers are down")]
        [EnumMember]
        AllServersareDown,
        
        /// <summary>
        /// Any one server is down
        /// </summary>
        [Description("Any one Server is down")]
        [EnumMember]
        AnyServer
    }
}
