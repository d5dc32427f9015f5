/*
 * Current monitoring result for service instances, numbered Unknown 0 to Good 4, so an unset value
 * reads as Unknown.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.ServiceInstances.Common.EntityObjects
{
    [DataContract(Name = "CurrentMonitoringStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/ServiceInstance/1.0")]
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
