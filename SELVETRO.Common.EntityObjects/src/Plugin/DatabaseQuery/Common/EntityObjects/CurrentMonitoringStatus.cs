/*
 * Status values for a database query monitor; Unknown comes first with value 0, so an unset status
 * reads as Unknown rather than Good.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects
{
    [DataContract(Name = "CurrentMonitoringStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseQuery")]
    public enum CurrentMonitoringStatus
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Warning,
        [EnumMember]
        Error,
        [EnumMember]
        NotConfigured,
        [EnumMember]
        Good
    }
}
