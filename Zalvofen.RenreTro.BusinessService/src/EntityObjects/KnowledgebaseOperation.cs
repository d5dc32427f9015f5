/*
 * Add, update or delete actions on knowledgebase entries; each is serialized by name, and Add is
 * the default value 0.
 */
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public enum KnowledgebaseOperation
    {
        [EnumMember]
        Add,

        [EnumMember]
        Update,

        [EnumMember]
        Delete
    }
}
