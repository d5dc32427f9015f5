using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace SELVETRO.Plugin.SqlJobs.Common.EntityObjects
{
    /// <summary>
    /// Expected SQL Job LastRun Outcome
    /// </summary>
    [DataContract(Name = "ExpectedSqlJobLastRunOutcome", Namespace = "http://www.vendor.example/renretro/schemas/plugin/SqlJob")]
    public enum ExpectedSqlJobLastRunOutcome
    {
        /// <summary>
        /// Succeeded
        /// </summary>
        [EnumMember]
        Succeeded,
        /// <summary>
        /// Canceled
        /// </summary>
        [EnumMember]
        Canceled,
        /// <summary>
        /// Failed
        /// </summary>
        [EnumMember]
        Failed,
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown,
        /// <summary>
        /// No Action
        /// </summary>
        [EnumMember]
        Ignore
    }

    /// <summary>
    /// Expected SQL Job State
    /// </summary>
    [DataContract(Name = "ExpectedSqlJobState", Namespace = "http://www.vendor.example/renretro/schemas/plugin/SqlJob")]
    public enum ExpectedSqlJobState
    {
        /// <summary>
        /// Enabled
        /// </summary>
        [EnumMember]
        Enabled,
        /// <summary>
        /// Disabled
        /// </summary>
        [EnumMember]
        Disabled,
        /// <summary>
        /// No Action
        /// </summary>
        [EnumMember]
        Ignore,
        /// <summary>
        /// Remove SQL Job from list
        /// </summary>
        [EnumMember]
        Remove
    }

    /// <summary>
    /// SQL Job LastRun Outcome
    /// </summary>
    [DataContract(Name = "SqlJobLastRunOutcome", Namespace = "http://www.vendor.example/renretro/schemas/plugin/SqlJob")]
    public enum SqlJobLastRunOutcome
    {
        /// <summary>
        /// Succeeded
        /// </summary>
        [EnumMember]
        Succeeded,
        /// <summary>
        /// Canceled
        /// </summary>
        [EnumMember]
        Canceled,
        /// <summary>
        /// Failed
        /// </summary>
        [EnumMember]
        Failed,
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown
    }
}
