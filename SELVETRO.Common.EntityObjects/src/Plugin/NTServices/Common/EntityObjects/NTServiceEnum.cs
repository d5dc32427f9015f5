using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace SELVETRO.Plugin.NTServices.Common.EntityObjects
{
    /// <summary>
    /// Enum To represent the NT Service status
    /// </summary>
    [DataContract(Name = "NTServiceState", Namespace = "http://www.vendor.example/renretro/schemas/plugin/NTService")]
    public enum NTServiceState
    {
        /// <summary>
        /// Service Running status
        /// </summary>
        [EnumMember]
        Running,
        /// <summary>
        /// Service Stopped status
        /// </summary>
        [EnumMember]
        Stopped,
        /// <summary>
        /// Service Unknown status
        /// </summary>
        [EnumMember]
        Unknown,
        /// <summary>
        /// Service Not Present status
        /// </summary>
        [EnumMember]
        NotPresent
    }

    /// <summary>
    /// Enum To represent the NT Service start mode
    /// </summary>
    [DataContract(Name = "NTServiceStartMode", Namespace = "http://www.vendor.example/renretro/schemas/plugin/NTService")]
    public enum NTServiceStartMode
    {
        /// <summary>
        /// Service Auto Start Mode
        /// </summary>
        [EnumMember]
        Auto,
        /// <summary>
        /// Service Manual Start Mode
        /// </summary>
        [EnumMember]
        Manual,
        /// <summary>
        /// Service Disabled Start Mode
        /// </summary>
        [EnumMember]
        Disabled,
        /// <summary>
        /// Service Unkown start mode
        /// </summary>
        [EnumMember]
        Unknown
    }
}
