/*
 * Day of the month with None at 0, so each DayNN member has the value NN and a cast to int gives
 * the day number directly; for example, Day01 is 1, Day15 is 15 and Day31 is 31.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
     [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum MonthDay
    {
        [EnumMember]
        None,

        [EnumMember]
        Day01,

        [EnumMember]
        Day02,

        [EnumMember]
        Day03,

        [EnumMember]
        Day04,

        [EnumMember]
        Day05,

        [EnumMember]
        Day06,

        [EnumMember]
        Day07,

        [EnumMember]
        Day08,

        [EnumMember]
        Day09,

        [EnumMember]
        Day10,

        [EnumMember]
        Day11,

        [EnumMember]
        Day12,

        [EnumMember]
        Day13,

        [EnumMember]
        Day14,

        [EnumMember]
        Day15,

        [EnumMember]
        Day16,

        [EnumMember]
        Day17,

        [EnumMember]
        Day18,

        [EnumMember]
        Day19,

        [EnumMember]
        Day20,

        [EnumMember]
        Day21,

        [EnumMember]
        Day22,

        [EnumMember]
        Day23,

        [EnumMember]
        Day24,

        [EnumMember]
        Day25,

        [EnumMember]
        Day26,

        [EnumMember]
        Day27,

        [EnumMember]
        Day28,

        /// <summary>
        /// Day29 to Day31 exist here as plain members; the type carries no month length, so on its
        /// own it cannot tell whether a given month has that day.
        /// </summary>
        [EnumMember]
        Day29,

        [EnumMember]
        Day30,

        [EnumMember]
        Day31
    }
}
