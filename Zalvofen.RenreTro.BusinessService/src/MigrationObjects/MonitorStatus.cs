/*
 * Lists the states a monitor can report, as a data contract serialized by member name; an unset
 * value reads as Healthy, the zero member.
 */
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.MigrationObjects
{
    // Summary:
    //     Status of a monitor.
    [DataContract(Name = "MonitorStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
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
        MonitorError
    }
}
