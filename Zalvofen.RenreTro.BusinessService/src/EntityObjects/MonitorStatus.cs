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
        // The other version's names of the same statuses (037's alarm job reads them): one value each, and the
        // serializers write the first name of a value, the one above. Error is a monitor that could not check.
        [EnumMember] Disabled = NotConfigured,
        [EnumMember] Ok = Healthy,
        [EnumMember] Error = MonitorError,
        [EnumMember] NoMonitorsConfigured = NotConfigured,
        [EnumMember] PluginUnreacable = MonitorError,
        [EnumMember] Failed = Critical,
        [EnumMember] Warn = Warning,
        [EnumMember] NoResult = NotConfigured,
        [EnumMember] Success = Healthy,
        [EnumMember] NoData = NotConfigured,
        [EnumMember] InternalError = MonitorError
    }
}
