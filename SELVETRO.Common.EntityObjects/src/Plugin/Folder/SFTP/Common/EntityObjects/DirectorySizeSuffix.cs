/*
 * Size units for SFTP directory thresholds, bytes (0) to GB (3), under the same contract name and
 * namespace as the folder versions.
 */
using System.Runtime.Serialization;
namespace SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects
{
    [DataContract(Name = "DirectotySizeSuffix", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum DirectorySizeSuffix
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
