/*
 * Extends a send port with monitoring settings and a collection of process monitor configurations,
 * and declares a list type of such ports whose items serialize under a service element.
 */
namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/SendPorts/1.0", Name = "MonitoringSendPort")]
    public class MonitoringSendPort : SendPort
    {
        /// <summary>
        /// These auto-properties raise no PropertyChanged; being unordered, they are written after
        /// every SendPort member, sorted alphabetically.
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

        /// <summary>
        /// Optional; when it is absent on read it stays null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ProcessMonitorConfigCollection processMonitorConfigCollection { get; set; }
    }

    [CollectionDataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/SendPorts/1.0", Name = "MonitoringSendPortCollection", ItemName = "service")]
    public class MonitoringSendPortCollection : List<MonitoringSendPort>
    {
    }
}
