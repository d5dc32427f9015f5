/*
 * Two monitoring periods, Hourly 0 and Daily 1, under the receive locations contract namespace.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    [DataContract(Name = "ProcessMonitoringType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/ReceiveLocations/1.0")]
    public enum ProcessMonitoringType
    {
        [EnumMember]
        Hourly,
        [EnumMember]
        Daily
    }
}
