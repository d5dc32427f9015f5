/*
 * Comparison operators for SFTP folder thresholds, each with a hyphenated Description and a fixed
 * value from 0 to 7.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects
{
    [DataContract(Name = "SFTPMonitorThresholdOperator", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum SFTPMonitorThresholdOperator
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
        [EnumMember]
        [Description("less-than-or-equals")]
        IsLessThanEqual = 5,
        /// <summary>
        /// Range operators take values 6 and 7 after the single-value comparisons; because values
        /// are explicit, reordering members leaves stored numbers unchanged.
        /// </summary>
        [EnumMember]
        [Description("is-between")]
        IsBetween = 6,
        [EnumMember]
        [Description("is-not-between")]
        IsNotBetween = 7
    }
}
