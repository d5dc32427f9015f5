/*
 * HTTP method choice; the EnumMember values make the serializer write GET as the text "0" and POST
 * as "1" instead of their names.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "SubmissionMethod", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public enum SubmissionMethod
    {
        [EnumMember(Value = "0")]
        GET,
        [EnumMember(Value = "1")]
        POST,
    }
}
