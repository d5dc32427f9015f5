/*
 * Declares three enum data contracts for the plugin. The first two serialize as the digit strings
 * in their EnumMember values. The third has bare EnumMember attributes and serializes as its
 * member names.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    [DataContract(Name = "AuthenticationType", Namespace = "http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public enum AuthenticationType
    {
        /// <summary>
        /// Value "0" makes Windows travel as the string 0, so renaming the member leaves stored
        /// data readable but changing the Value string does not.
        /// </summary>
        [EnumMember(Value = "0")]
        Windows = 0,
        [EnumMember(Value = "1")]
        Basic = 1,

        [EnumMember(Value = "2")]
        AzureServices = 2
    }

    [DataContract(Name = "SubmissionMethod", Namespace = "http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public enum SubmissionMethod
    {
        [EnumMember(Value = "0")]
        GET = 0,
        [EnumMember(Value = "1")]
        POST = 1,
    }

    [DataContract(Name = "ThresholdViolatedState", Namespace = "http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public enum ThresholdViolatedState
    {
        /// <summary>
        /// With no Value given, the name itself is written, so Yes_Error appears as "Yes_Error" and
        /// renaming a member breaks existing data.
        /// </summary>
        [EnumMember]
        No = 0,

        [EnumMember]
        Yes_Error = 1,

        [EnumMember]
        Yes_Warning = 2,
        [EnumMember]
        Unknown = 3,
    }
}
