/*
 * Size units for topic thresholds, from bytes (0) up to GB (3), with fixed values.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects
{
    [DataContract(Name = "TopicSizeSuffix", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum TopicSizeSuffix
    {
        [EnumMember]
        bytes = 0,
        [EnumMember]
        KB = 1,
        [EnumMember]
        MB = 2,
        [EnumMember]
        GB = 3
    }
}
