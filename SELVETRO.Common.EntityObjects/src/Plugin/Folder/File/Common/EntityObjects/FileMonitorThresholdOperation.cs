/*
 * Tells how file-folder threshold conditions combine, by AND or OR; UnKnown is value 0, so an
 * unset field holds it.
 */
using System.Runtime.Serialization;
namespace SELVETRO.Plugin.Folder.File.Common.EntityObjects
{
    [DataContract(Name = "FileMonitorThresholdOperation", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum FileMonitorThresholdOperation
    {
        [EnumMember]
        UnKnown = 0,
        [EnumMember]
        AND = 1,
        [EnumMember]
        OR = 2
    }
}
