/*
 * Health states that a monitor reports, serialized by data contract under the alert schema
 * namespace, with Healthy as the zero default.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [DataContract(Name = "MonitorStatus", Namespace = "http://www.alerts.example/schemas/entity/alert/1.0")]
    public enum MonitorStatus
    {
        [EnumMember]
        Healthy = 0,
        [EnumMember]
        Critical,
        [EnumMember]
        Warning,
        [EnumMember]
        Unknown,
        [EnumMember]
        NotConfigured,
        [EnumMember]
        MonitorError
    }
}
