/*
 * Adds monitoring settings to a send port group for data contract serialization, and declares a
 * list type of such groups whose items serialize under a service element.
 */
namespace SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/SendPortGroups/1.0", Name = "MonitoringSendPortGroup")]
    public class MonitoringSendPortGroup : SendPortGroup
    {
        /// <summary>
        /// Like the other members here, this is a plain auto-property: setting it raises no
        /// PropertyChanged, and with no Order it is written after the base members in alphabetical
        /// position.
        /// </summary>
        [DataMember]
        public ExpectedMonitoringState expectedState { get; set; }

        [DataMember(IsRequired = false)]
        public bool setToExpectedState { get; set; }

        [DataMember(IsRequired = false)]
        public int maxAutoCorrectRetry { get; set; }

        [DataMember(IsRequired = false)]
        public int currentAutoCorrectCount { get; set; }

        [DataMember(IsRequired = false)]
        public int resetAutoCorrectDurationInMinutes { get; set; }
    }

    [CollectionDataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/SendPortGroups/1.0", Name = "MonitoringSendPortGroupCollection", ItemName = "service")]
    public class MonitoringSendPortGroupCollection : List<MonitoringSendPortGroup>
    {
    }
}
