/*
 * Three-way setting for subscription monitoring with fixed values; Yes is value 0, so it is what
 * an unset field holds.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects
{
    [DataContract(Name = "SubscriptionMonitoringEnabled", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum SubscriptionMonitoringEnabled
    {
        [EnumMember]
        Yes = 0,
        [EnumMember]
        No = 1,
        [EnumMember]
        Partial = 2
    }
}
