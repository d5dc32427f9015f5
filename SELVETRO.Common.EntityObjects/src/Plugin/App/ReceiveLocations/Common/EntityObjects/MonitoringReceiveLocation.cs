/*
 * Extends a receive location with monitoring settings for data contract serialization, and
 * declares a list type of such locations. The added members are plain auto-properties, so unlike
 * the inherited ones they raise no PropertyChanged. None of them sets Order, so on the wire they
 * follow every base member, in alphabetical order.
 */
namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/ReceiveLocations/1.0", Name = "MonitoringReceiveLocation")]
    public class MonitoringReceiveLocation : ReceiveLocation
    {
        [DataMember]
        public ExpectedMonitoringState expectedState { get; set; }

        [DataMember(IsRequired = false)]
        public bool setToExpectedState { get; set; }

        [DataMember(IsRequired = false)]
        public int maxAutoCorrectRetry { get; set; }

        /// <summary>
        /// Not required: when it is absent from incoming XML it stays 0 and no deserialization
        /// error occurs.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int currentAutoCorrectCount { get; set; }

        [DataMember(IsRequired = false)]
        public int resetAutoCorrectDurationInMinutes { get; set; }

        [DataMember(IsRequired = false)]
        public ProcessMonitorConfigCollection processMonitorConfigCollection { get; set; }
    }

    [CollectionDataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/ReceiveLocations/1.0", Name = "MonitoringReceiveLocationCollection", ItemName = "monitoringReceiveLocation")]
    public class MonitoringReceiveLocationCollection : List<MonitoringReceiveLocation>
    {
    }
}
