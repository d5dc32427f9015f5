/*
 * Comparison operators for database query results with fixed values 0 to 6; unlike the threshold
 * operator sets it adds Contains and has no Description labels or range operators.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects
{
    [DataContract(Name = "QueryOperator", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseQuery")]
    public enum QueryOperator
    {
        [EnumMember]
        IsEqual = 0,
        [EnumMember]
        IsNotEqual = 1,
        [EnumMember]
        IsGreaterThan = 2,
        [EnumMember]
        IsGreaterThanEqual = 3,
        [EnumMember]
        IsLessThan = 4,
        [EnumMember]
        IsLessThanEqual = 5,
        [EnumMember]
        Contains = 6
    }
}
