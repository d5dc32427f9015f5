/*
 * Source of a knowledgebase entry (event log, service instance, throttling or ESB fault), each
 * serialized under its member name.
 */
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public enum KnowledgebaseSourceType
    {
        [EnumMember]
        EventLog,

        [EnumMember]
        ServiceInstance,

        [EnumMember]
        Throttling,

        [EnumMember]
        ESBFault
    }
}
