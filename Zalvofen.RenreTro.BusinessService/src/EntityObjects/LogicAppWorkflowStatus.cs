/*
 * Status of a workflow run, serialized by member name, with NotSpecified as value 0.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum LogicAppWorkflowStatus
    {
        [EnumMember]
        NotSpecified,

        [EnumMember]
        Paused,

        [EnumMember]
        Running,

        [EnumMember]
        Waiting,

        [EnumMember]
        Succeeded,

        [EnumMember]
        Skipped,

        [EnumMember]
        Suspended,

        [EnumMember]
        Cancelled,

        /// <summary>
        /// Failed 8, Faulted 9, TimedOut 10 and Aborted 11 are distinct members, so a check for one
        /// of them does not match the others.
        /// </summary>
        [EnumMember]
        Failed,

        [EnumMember]
        Faulted,

        [EnumMember]
        TimedOut,

        [EnumMember]
        Aborted,

        [EnumMember]
        Ignored
    }
}
