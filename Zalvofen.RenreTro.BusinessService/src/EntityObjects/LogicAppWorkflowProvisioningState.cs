/*
 * Provisioning states a workflow resource can report, serialized by member name in the admin
 * contract namespace; NotSpecified is value 0 and the default for an unassigned field.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum LogicAppWorkflowProvisioningState
    {
        [EnumMember]
        NotSpecified,

        /// <summary>
        /// Values follow declaration order, from Accepted 1 to Completed 16, so inserting a member
        /// mid-list renumbers every member after it.
        /// </summary>
        [EnumMember]
        Accepted,

        [EnumMember]
        Running,

        [EnumMember]
        Ready,

        [EnumMember]
        Creating,

        [EnumMember]
        Deleting,

        [EnumMember]
        Deleted,

        [EnumMember]
        Canceled,

        [EnumMember]
        Failed,

        [EnumMember]
        Succeeded,

        [EnumMember]
        Moving,

        [EnumMember]
        Updating,

        [EnumMember]
        Registering,

        [EnumMember]
        Registered,

        [EnumMember]
        Unregistering,

        [EnumMember]
        Unregistered,

        [EnumMember]
        Completed
    }
}
