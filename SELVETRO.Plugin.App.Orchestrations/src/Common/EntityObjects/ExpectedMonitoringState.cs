/*
 * Lists the states a user can ask the plugin to hold an orchestration in. Ignore exempts it from
 * state checks, and Remove drops it from saved configuration once its status is NotPresent.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects
{
    /// <summary>
    /// State Expected by user, to be monitored by Plugin
    /// </summary>
    [DataContract(Name = "ExpectedMonitoringState", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/Orchestrations/1.0")]
    public enum ExpectedMonitoringState
    {
        [EnumMember]
        Unbound = 0,
        [EnumMember]
        Bound = 1,
        [EnumMember]
        Started = 2,
        [EnumMember]
        Stopped = 3,
        [EnumMember]
        Ignore = 4,
        [EnumMember]
        Remove = 5
    };

}
