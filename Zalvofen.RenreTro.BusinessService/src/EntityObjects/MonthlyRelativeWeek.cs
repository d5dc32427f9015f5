/*
 * Which week of a month is used: First 0 through Fourth 3, then Last 4, which stands apart from
 * the numbered weeks.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
     [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public enum MonthlyRelativeWeek
    {
        [EnumMember]
        First,

        [EnumMember]
        Second,

        [EnumMember]
        Third,

        [EnumMember]
        Fourth,

        [EnumMember]
        Last
    }
}
