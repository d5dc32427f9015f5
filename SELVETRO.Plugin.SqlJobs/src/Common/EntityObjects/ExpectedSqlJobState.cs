/*
 * Data-contract enum for the expected enabled state. Ignore skips state checks, and Remove drops a
 * job's entry once it is also orphaned.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.SqlJobs.Common.EntityObjects
{
    [DataContract(Namespace = "http://schemas.example/monitor/schemas/plugin/SqlJob",
Name = "ExpectedSqlJobState")]
    public enum ExpectedSqlJobState
    {
        [EnumMember]
        Enabled,
        [EnumMember]
        Disabled,
        [EnumMember]
        Ignore,
        [EnumMember]
        Remove
    }
}
