/*
 * Orchestration state: Unbound 0, Bound 1, Stopped 2, Started 3; with no unknown member, an
 * unassigned field reads as Unbound.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum OrchestrationStatus
    {
        [EnumMember]
        Unbound,

        [EnumMember]
        Bound,

        [EnumMember]
        Stopped,

        [EnumMember]
        Started
    }
}
