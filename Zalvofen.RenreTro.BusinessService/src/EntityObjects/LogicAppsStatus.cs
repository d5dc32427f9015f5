/*
 * Status recorded for a workflow, including DoNotMonitor; it has no unknown member, so value 0 and
 * the default is Enabled.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum LogicAppsStatus
    {
        [EnumMember]
        Enabled,

        [EnumMember]
        Disabled,

        [EnumMember]
        DoNotMonitor,

        [EnumMember]
        Deleted
    }
}
