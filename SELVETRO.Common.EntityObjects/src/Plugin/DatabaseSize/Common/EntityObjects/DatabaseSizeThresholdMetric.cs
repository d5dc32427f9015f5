/*
 * Names the data file and log file measures a database size threshold can test, each with a
 * readable Description for reflection-based lookup.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.DatabaseSize.Common.EntityObjects
{
    [DataContract(Name = "DatabaseSizeThresholdMetric", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseSize")]
    public enum DatabaseSizeThresholdMetric
    {
        /// <summary>
        /// Values are implicit, 0 to 5 in declaration order, so new members belong at the end to
        /// keep stored numbers valid.
        /// </summary>
        [EnumMember]
        [Description("Data File Size")]
        DataFileSize,
        [EnumMember]
        [Description("Data File Used Space")]
        DataFileUsedSpace,
        [EnumMember]
        [Description("Data File Available Space")]
        DataFileAvailableSpace,
        [EnumMember]
        [Description("Log File Size")]
        LogFileSize,
        [EnumMember]
        [Description("Log File Used Space")]
        LogFileUsedSpace,
        [EnumMember]
        [Description("Log File Available Space")]
        LogFileAvailableSpace
    }
}
