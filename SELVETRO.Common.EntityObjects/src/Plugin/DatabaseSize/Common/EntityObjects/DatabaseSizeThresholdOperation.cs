/*
 * Tells how database size conditions combine, by AND or OR; UnKnown is value 0, so an unset field
 * holds it.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.DatabaseSize.Common.EntityObjects
{
    [DataContract(Name = "DatabaseSizeThresholdOperation", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseSize")]
    public enum DatabaseSizeThresholdOperation
    {
        [EnumMember]
        UnKnown = 0,
        [EnumMember]
        AND = 1,
        [EnumMember]
        OR = 2
    }
}
