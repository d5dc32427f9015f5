using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace SELVETRO.Plugin.SqlJobs.Common.EntityObjects
{
    /// <summary>
    /// Monitoring current status
    /// </summary>
    [DataContract(Name = "CurrentMonitoringStatus", Namespace = "http://www.vendor.example/renretro/schemas/plugin/Application/ServiceInstance/1.0")]
    public enum CurrentMonitoringStatus
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown,
        /// <summary>
        /// Warning
        /// </summary>
        [EnumMember]
        Warning,
        /// <summary>
        /// Error
        /// </summary>
        [EnumMember]
        Error,
        /// <summary>
        /// Not Configured
        /// </summary>
        [EnumMember]
        NotConfigured,
        /// <summary>
        /// Good
        /// </summary>
        [EnumMember]
        Good
    }
}
