/*
 * Lists the expected monitoring states for the Logic Apps plugin; the data contract serializer
 * writes each member by its name.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects
{
    [DataContract(Name = "ExpectedMonitoringState", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/AzureServices/LogicApps/1.0")]
    public enum ExpectedMonitoringState
    {
        [EnumMember]
        Enabled,
        [EnumMember]
        Disabled,
        [EnumMember]
        DoNotMonitor,
        [EnumMember]
        Deleted
    }
}
