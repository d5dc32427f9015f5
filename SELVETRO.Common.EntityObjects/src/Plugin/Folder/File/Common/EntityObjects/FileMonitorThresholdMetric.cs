/*
 * Names the two file-folder measures a threshold can test, file count and directory size, each
 * with a readable Description label.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.Folder.File.Common.EntityObjects
{
    [DataContract(Name = "FileMonitorThresholdMetric", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum FileMonitorThresholdMetric
    {
        [EnumMember]
        [Description("File Count")]
        FileCount,
        [EnumMember]
        [Description("Directory Size")]
        DirectorySize
    }
}
