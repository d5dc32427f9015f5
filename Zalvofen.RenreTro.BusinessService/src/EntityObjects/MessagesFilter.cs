/*
 * Fields a message query can filter on, serialized by name in the query contract; they are listed
 * alphabetically, so CreationTime is 0 and URI 14.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum MessagesFilter
    {
        [EnumMember]
        CreationTime,

        [EnumMember]
        ErrorAdapter,

        [EnumMember]
        ErrorCode,

        [EnumMember]
        ErrorDescription,

        [EnumMember]
        HostName,

        [EnumMember]
        InstanceStatus,

        [EnumMember]
        MaximumMatches,

        [EnumMember]
        MessageId,

        [EnumMember]
        MessageStatus,

        [EnumMember]
        MessageType,

        [EnumMember]
        ServiceClass,

        [EnumMember]
        ServiceInstanceId,

        [EnumMember]
        ServiceName,

        [EnumMember]
        ServiceTypeId,

        /// <summary>
        /// Adding a member anywhere but the end shifts every later value; for example, inserting
        /// one before URI moves URI from 14 to 15.
        /// </summary>
        [EnumMember]
        URI
    }
}
