/*
 * Unit of a recurrence interval, from Second up to Year, with NotSpecified as value 0; Second is 1
 * and Year 7, so later members are coarser units.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum LogicAppRecurrenceFrequency
    {
        [EnumMember]
        NotSpecified,

        [EnumMember]
        Second,

        [EnumMember]
        Minute,

        [EnumMember]
        Hour,

        [EnumMember]
        Day,

        [EnumMember]
        Week,

        [EnumMember]
        Month,

        [EnumMember]
        Year
    }
}
