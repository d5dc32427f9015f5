/*
 * Lists the status values reported for Logic Apps, written by the data contract serializer as
 * member names.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects
{
    [DataContract(Name = "LogicAppStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/AzureServices/LogicApps/1.0")]
    public enum LogicAppStatus
    {
        /// <summary>
        /// NotSpecified has value 0, so it is what an unset field of this type holds.
        /// </summary>
        [EnumMember]
        NotSpecified,
        [EnumMember]
        Completed,
        [EnumMember]
        Enabled,
        [EnumMember]
        Disabled,
        [EnumMember]
        Deleted,
        [EnumMember]
        Suspended
    }
}
