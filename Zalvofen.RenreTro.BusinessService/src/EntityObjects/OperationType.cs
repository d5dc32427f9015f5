/*
 * Message exchange pattern of an operation: None 0, then Notification, OneWay, RequestResponse and
 * SolicitResponse at 1 to 4.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
       [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum OperationType
    {
        [EnumMember]
        None,

        [EnumMember]
        Notification,

        [EnumMember]
        OneWay,

        [EnumMember]
        RequestResponse,

        [EnumMember]
        SolicitResponse
    }
}
