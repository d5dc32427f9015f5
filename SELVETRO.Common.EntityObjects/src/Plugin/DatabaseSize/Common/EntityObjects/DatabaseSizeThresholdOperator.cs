/*
 * Comparison operators for database size thresholds, each with a hyphenated Description label and
 * a fixed value from 0 to 5.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.DatabaseSize.Common.EntityObjects
{
    [DataContract(Name = "DatabaseSizeThresholdOperator", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseSize")]
    public enum DatabaseSizeThresholdOperator
    {
        [EnumMember]
        [Description("equals")]
        IsEqual = 0,
        [EnumMember]
        [Description("not-equals")]
        IsNotEqual = 1,
        [EnumMember]
        [Description("greater-than")]
        IsGreaterThan = 2,
        [EnumMember]
        [Description("greater-than-or-equals")]
        IsGreaterThanEqual = 3,
        [EnumMember]
        [Description("less-than")]
        IsLessThan = 4,
        /// <summary>
        /// The list stops at IsLessThanEqual; unlike the folder and topic operator sets it has no
        /// between operators.
        /// </summary>
        [EnumMember]
        [Description("less-than-or-equals")]
        IsLessThanEqual = 5
    }

}
