/*
 * State of a workflow definition, with NotSpecified at 0, Enabled 2 and Disabled 3, each written
 * on the wire by name.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum LogicAppWorkflowState
    {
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
