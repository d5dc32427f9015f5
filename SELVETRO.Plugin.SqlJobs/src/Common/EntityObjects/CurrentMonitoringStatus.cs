/*
 * Data-contract enum for the per-job markers shown alongside the configuration. The monitor sets
 * Good or Error when an expectation is checked and otherwise leaves Unknown.
 */
using System.Runtime.Serialization;
using SELVETRO.Plugin.Common;
using System.ComponentModel.Composition;

namespace SELVETRO.Plugin.SqlJobs.Common.EntityObjects
{
    [DataContract(Namespace = "http://schemas.example/monitor/schemas/plugin/Application/ServiceInstance/1.0",
Name = "CurrentMonitoringStatus")]
    public enum CurrentMonitoringStatus
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Warning,
        [EnumMember]
        Error,
        [EnumMember]
        NotConfigured,
        [EnumMember]
        Good
    }
}
