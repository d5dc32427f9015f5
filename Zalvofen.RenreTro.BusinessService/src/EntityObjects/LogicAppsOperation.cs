/*
 * Actions that can be requested on a workflow, from enabling to resubmitting; unlike the other
 * workflow enums, it sits in the biztalkGroup contract namespace.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/biztalkGroup/1.0")]
    public enum LogicAppsOperation
    {
        [EnumMember]
        Enable,

        [EnumMember]
        Disable,

        [EnumMember]
        RunTrigger,

        [EnumMember]
        Delete,
        
        [EnumMember]
        Resubmit
    }
}
