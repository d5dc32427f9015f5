/*
 * Threshold outcome for event log monitoring: no violation, an error, a warning, or Unknown; No is
 * value 0 and the default.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.EventLogs.Common.EntityObjects
{
    [DataContract(Name = "ThresholdViolatedState", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/EventLog")]
    public enum ThresholdViolatedState
    {
        [EnumMember]
        No,
        [EnumMember]
        Yes_Error,
        [EnumMember]
        Yes_Warning,
        [EnumMember]
        Unknown
    }
}
