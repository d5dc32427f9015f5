using System.Runtime.Serialization;

namespace SELVETRO.Common.EntityObjects.Plugin
{
    [DataContract(Name = "MonitorStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum MonitorStatus
    {
        /// <summary>
        /// Healthy is zero, so an unset status reads as Healthy. Values follow declaration order.
        /// </summary>
        [EnumMember]
        Healthy,
        [EnumMember]
        Critical,
        [EnumMember]
        Warning,
        [EnumMember]
        Unknown,
        [EnumMember]
        NotConfigured,
        [EnumMember]
        MonitorError,
        [EnumMember] Failed,
        [EnumMember] Ok,
        [EnumMember] Error,
        [EnumMember] NoMonitorsConfigured,
        [EnumMember] PluginUnreacable
    }
}
