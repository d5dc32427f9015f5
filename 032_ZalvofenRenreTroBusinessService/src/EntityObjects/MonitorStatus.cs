using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Healthy is 0, so an unset field reports Healthy rather than Unknown.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public enum MonitorStatus
    {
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
        [EnumMember] Disabled,
        [EnumMember] Ok,
        [EnumMember] Error,
        [EnumMember] NoMonitorsConfigured,
        [EnumMember] PluginUnreacable,
        [EnumMember] Failed,
        [EnumMember] Warn,
        [EnumMember] NoResult,
        [EnumMember] Success,
        [EnumMember] NoData,
        [EnumMember] InternalError
    }
}
