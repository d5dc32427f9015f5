/*
 * Actions on an orchestration: Start 0, Stop 1, Enlist 2, Unenlist 3, Delete 4, and the monitoring
 * toggles SetIgnoreMonitoring 5 and ReleaseIgnoreMonitoring 6.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum OrchestrationOperation
    {
        [EnumMember]
        Start,

        [EnumMember]
        Stop,

        [EnumMember]
        Enlist,

        [EnumMember]
        Unenlist,

        [EnumMember]
        Delete,

        [EnumMember]
        SetIgnoreMonitoring,

        [EnumMember]
        ReleaseIgnoreMonitoring
    }
}
