/*
 * Size units for database size thresholds with fixed values from bytes (0) to GB (3), so stored
 * numbers survive reordering.
 */
using System.Runtime.Serialization;
namespace SELVETRO.Plugin.DatabaseSize.Common.EntityObjects
{
    [DataContract(Name = "DatabaseSizeSuffix", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseSize")]
    public enum DatabaseSizeSuffix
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
