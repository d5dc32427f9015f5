using System.Runtime.Serialization;

namespace SELVETRO.Plugin.SqlServerAvailability.Common.EntityObjects
{
    /// <summary>
    /// One SQL server of the environment in the SQL server availability monitor's config (the
    /// counterpart of the BizTalk server availability monitor's BizTalkServerEntity).
    /// </summary>
    [DataContract(Name = "sqlServerEntity")]
    public class SqlServerEntity
    {
        [DataMember(Name = "status")]
        public bool Status { get; set; }

        [DataMember(Name = "errorLevel")]
        public string ErrorLevel { get; set; }

        [DataMember(Name = "serverName")]
        public string ServerName { get; set; }

        [DataMember(Name = "isOrphaned")]
        public bool IsOrphaned { get; set; }

        [DataMember(Name = "isMonitoringRequired")]
        public bool IsMonitoringRequired { get; set; }
    }
}
