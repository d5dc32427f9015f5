using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    /// <summary>
    /// Represents the submission methods
    /// </summary>
    [DataContract(Name = "SubmissionMethod", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public enum SubmissionMethod
    {
        /// <summary>
        /// GET Method
        /// </summary>
        [EnumMember(Value="0")]
        GET,
        /// <summary>
        /// POST Method
        /// </summary>
        [EnumMember(Value="1")]
        POST
    }

    /// <summary>
    /// Represents the Authentication Type
    /// </summary>
    [DataContract(Name = "AuthenticationType", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public enum AuthenticationType
    {
        /// <summary>
        /// Windows Authentication Type
        /// </summary>
        [EnumMember(Value="0")]
        Windows,
        /// <summary>
        /// Basic Authentication Type
        /// </summary>
        [EnumMember(Value="1")]
        Basic,
        /// <summary>
        /// AzureService Authentication Type
        /// </summary>
        [EnumMember(Value="2")]
        AzureServices
      }

    /// <summary>
    /// Represents the ThresholdViolatedState
    /// </summary>
    [DataContract(Name = "ThresholdViolatedState", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public enum ThresholdViolatedState
    {
        /// <summary>
        /// Not Violated
        /// </summary>
        [EnumMember]
        No,
        /// <summary>
        /// Violated and notify error group
        /// </summary>
        [EnumMember]
        Yes_Error,
        /// <summary>
        /// Violated and notify warning group
        /// </summary>
        [EnumMember]
        Yes_Warning,
        /// <summary>
        /// Unknonwn
        /// </summary>
        [EnumMember]
        Unknown
    }

}
