/*
 * Expected API app states, with Running as 0 and the default. Stopped is 1 here but 2 in
 * ApiAppstatus, so the two enums must be mapped by name.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "ExpectedMonitoringState", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/AzureServices/ApiApps/1.0")]
    public enum ExpectedMonitoringState
    {
        [EnumMember]
        Running,
        [EnumMember]
        Stopped,
        [EnumMember]
        DoNotMonitor,
        [EnumMember]
        Deleted
    }
}
