/*
 * Unit for a maintenance duration (Minute 0, Hour 1, Day 2), so an unassigned field means minutes.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
     [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public enum MaintenanceTimeUnit
    {
        [EnumMember]
        Minute,

        [EnumMember]
        Hour,

        [EnumMember]
        Day
    }
}
