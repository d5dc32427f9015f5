/*
 * Service instance states, numbered SuspendedResumable 0 through Scheduled 5. An unset value
 * therefore reads as SuspendedResumable rather than as any empty state.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.ServiceInstances.Common.EntityObjects
{
    [DataContract(Name = "ServiceInstanceState", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/ServiceInstance/1.0")]
    public enum ServiceInstanceState
    {
        [EnumMember]
        SuspendedResumable,
        [EnumMember]
        SuspendedNotResumable,
        [EnumMember]
        Active,
        [EnumMember]
        Dehydrated,
        [EnumMember]
        ReadyToRun,
        [EnumMember]
        Scheduled
    }
}
