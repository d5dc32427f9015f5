/*
 * Data-contract enum for the last-run outcome a job is expected to have. The monitor only raises
 * outcome issues when Succeeded is expected.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.SqlJobs.Common.EntityObjects
{
    [DataContract(Namespace = "http://schemas.example/monitor/schemas/plugin/SqlJob",
Name = "ExpectedSqlJobLastRunOutcome")]
    public enum ExpectedSqlJobLastRunOutcome
    {
        [EnumMember]
        Succeeded,
        [EnumMember]
        Canceled,
        [EnumMember]
        Failed,
        [EnumMember]
        Unknown,
        [EnumMember]
        Ignore
    }
}
