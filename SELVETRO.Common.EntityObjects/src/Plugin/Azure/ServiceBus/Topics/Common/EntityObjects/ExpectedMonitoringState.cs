/*
 * Lists the expected monitoring states for Service Bus topics; it shares a contract name with the
 * other ExpectedMonitoringState enums but not their namespace, so they stay distinct contracts.
 */
using System.Runtime.Serialization;
namespace SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects
{
    [DataContract(Name = "ExpectedMonitoringState", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Topics/ServiceBusTopic/1.0")]
    public enum ExpectedMonitoringState
    {
        [EnumMember]
        Active,
        [EnumMember]
        Disabled,
        [EnumMember]
        DoNotMonitor,
        [EnumMember]
        SendDisabled,
    }
}
