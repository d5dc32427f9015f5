/*
 * Observed API app states, numbered Unknown 0 to Deleted 3, so an unset value reads as Unknown.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "ApiAppstatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/AzureServices/ApiApps/1.0")]
    public enum ApiAppstatus
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Running,
        [EnumMember]
        Stopped,
        [EnumMember]
        Deleted
    }
}
