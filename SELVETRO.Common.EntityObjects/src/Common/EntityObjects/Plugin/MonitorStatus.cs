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
        // The other version's names of the same statuses (037's MonitorGroupReportGenerator reads them): one value each,
        // and the data contract serializer writes the first name of a value, the one above.
        [EnumMember] Failed = Critical,
        [EnumMember] Ok = Healthy,
        [EnumMember] Error = Critical,
        [EnumMember] NoMonitorsConfigured = NotConfigured,
        [EnumMember] PluginUnreacable = MonitorError
    }
}
