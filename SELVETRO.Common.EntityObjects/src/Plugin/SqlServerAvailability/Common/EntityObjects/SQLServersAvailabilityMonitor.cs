using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.SqlServerAvailability.Common.EntityObjects
{
    /// <summary>
    /// Config of the SQL server availability monitor (the counterpart of
    /// BizTalkServersAvailabilityMonitor); SqlServers stays null unless assigned or deserialized.
    /// </summary>
    [DataContract(Name = "sqlServersAvailabilityMonitor")]
    public class SQLServersAvailabilityMonitor
    {
        [DataMember(Name = "availabilityCheckProtocolType")]
        public AvailabilityCheckProtocolType AvailabilityCheckProtocolType { get; set; }

        [DataMember(Name = "alertType")]
        public AlertType AlertType { get; set; }

        [DataMember(Name = "sqlServers")]
        public List<SqlServerEntity> SqlServers { get; set; }
    }
}
