/*
 * Calendar month with None at 0, so each month's value equals its calendar number (January 1,
 * March 3, December 12), and an unassigned field means None.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
     [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum Month
    {
        [EnumMember]
        None,

        [EnumMember]
        January,

        [EnumMember]
        Feburary,

        [EnumMember]
        March,

        [EnumMember]
        April,

        [EnumMember]
        May,

        [EnumMember]
        June,

        [EnumMember]
        July,

        [EnumMember]
        August,

        [EnumMember]
        September,

        [EnumMember]
        October,

        [EnumMember]
        November,

        [EnumMember]
        December
    }
}
