/*
 * Direction of a message flow event; Unknown comes last at 2, so the default value 0 is Send.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum MessageFlowEventType
    {
        [EnumMember]
        Send,

        [EnumMember]
        Receive,

        [EnumMember]
        Unknown
    }
}
