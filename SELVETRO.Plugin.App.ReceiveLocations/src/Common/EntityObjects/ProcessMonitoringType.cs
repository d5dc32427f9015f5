/*
 * Declares the hourly or daily monitoring interval as a data-contract enum.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    [DataContract(Name = "ProcessMonitoringType", Namespace = "http://schemas.vendor.example/plugin/Application/ReceiveLocations/1.0")]
    public enum ProcessMonitoringType
    {
        /// <summary>
        /// Serialized by name, not by number.
        /// </summary>
        [EnumMember]
        Hourly,
        [EnumMember]
        Daily
    }
}
