/*
 * Data-contract enum for the outcome a SQL job reported on its last run, compared by the monitor
 * against the expected outcome.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.SqlJobs.Common.EntityObjects
{
    [DataContract(Namespace = "http://schemas.example/monitor/schemas/plugin/SqlJob",
Name = "SqlJobLastRunOutcome")]
    public enum SqlJobLastRunOutcome
    {
        [EnumMember]
        Succeeded,
        [EnumMember]
        Canceled,
        [EnumMember]
        Failed,
        [EnumMember]
        Unknown
    }
}
